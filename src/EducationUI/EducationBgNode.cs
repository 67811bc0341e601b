/*
 * Binds the EducationBgNode component, keeping one controller and two children: a graph at index 0
 * and a loader at index 1.
 */
namespace EducationUI
{
	public class EducationBgNode: FairyGUI.GComponent
	{
		public FairyGUI.Controller eventType;
		public FairyGUI.GGraph bg;
		public FairyGUI.GLoader bgTexture;

		public const string URL = "ui://i5c3g3lsfsg3tadiuk";

		public EducationBgNode()
		{
		}

		public static EducationBgNode CreateInstance()
		{
			return (EducationBgNode)FairyGUI.UIPackage.CreateObject("EducationUI", "EducationBgNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			eventType = GetControllerAt(0);
			// Child indexes follow the display order set in the package, so reordering the
			// children there breaks these casts.
			bg = (FairyGUI.GGraph)GetChildAt(0);
			bgTexture = (FairyGUI.GLoader)GetChildAt(1);
		}
	}
}
