/*
 * Binds the RunwaymainNode component, keeping only its first child as a loader, available once
 * base.ConstructFromXML has created the children.
 */
namespace EducationUI
{
	public class RunwaymainNode: FairyGUI.GComponent
	{
		public FairyGUI.GLoader runwayBg;

		public const string URL = "ui://i5c3g3lspccstadiwb";

		public RunwaymainNode()
		{
		}

		public static RunwaymainNode CreateInstance()
		{
			return (RunwaymainNode)FairyGUI.UIPackage.CreateObject("EducationUI", "RunwaymainNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			runwayBg = (FairyGUI.GLoader)GetChildAt(0);
		}
	}
}
