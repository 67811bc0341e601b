/*
 * Binds the GourmetNode component, exposing child 0 as a graph and child 1 as a loader once
 * base.ConstructFromXML has created the children from the package data.
 */
namespace EducationUI
{
	public class GourmetNode: FairyGUI.GComponent
	{
		public FairyGUI.GGraph backGraph;
		public FairyGUI.GLoader loader;

		public const string URL = "ui://i5c3g3lsfolttadiw9";

		public GourmetNode()
		{
		}

		public static GourmetNode CreateInstance()
		{
			return (GourmetNode)FairyGUI.UIPackage.CreateObject("EducationUI", "GourmetNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			backGraph = (FairyGUI.GGraph)GetChildAt(0);
			loader = (FairyGUI.GLoader)GetChildAt(1);
		}
	}
}
