/*
 * Binds the FoodLevelNode component, keeping its background image (child 0) and its level text
 * field (child 1) after the base has built the children from the package XML.
 */
namespace EducationUI
{
	public class FoodLevelNode: FairyGUI.GComponent
	{
		public FairyGUI.GImage levelBg;
		public FairyGUI.GTextField levelLabel;

		public const string URL = "ui://i5c3g3lsjcowtadiwm";

		public FoodLevelNode()
		{
		}

		public static FoodLevelNode CreateInstance()
		{
			return (FoodLevelNode)FairyGUI.UIPackage.CreateObject("EducationUI", "FoodLevelNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			levelBg = (FairyGUI.GImage)GetChildAt(0);
			levelLabel = (FairyGUI.GTextField)GetChildAt(1);
		}
	}
}
