/*
 * Binds the PlateNode label, keeping its first controller and the graph at child index 1; child 0
 * has no field, so its position still fixes the index of guideNode.
 */
namespace EducationUI
{
	public class PlateNode: FairyGUI.GLabel
	{
		public FairyGUI.Controller lockStatus;
		public FairyGUI.GGraph guideNode;

		public const string URL = "ui://i5c3g3lspekttadiuc";

		public PlateNode()
		{
		}

		public static PlateNode CreateInstance()
		{
			return (PlateNode)FairyGUI.UIPackage.CreateObject("EducationUI", "PlateNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			lockStatus = GetControllerAt(0);
			guideNode = (FairyGUI.GGraph)GetChildAt(1);
		}
	}
}
