/*
 * Food tile holding an unlock-state controller, two loaders and two text fields, bound from
 * controller 0 and children 0–3.
 */
using FairyGUI;

namespace ShopUI
{
    public class FoodNode : GComponent
    {
		public Controller unlockStatus;
		public GLoader bg;
		public GLoader icon;
		public GTextField tipsLabel;
		public GTextField levelLabel;
		public const string URL = "ui://5l51tv0dl6xw5";

		public static FoodNode CreateInstance()
		{
			return (FoodNode)UIPackage.CreateObject("ShopUI", "FoodNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			// Controllers are read by index, so reordering them in the package changes which one
			// this field holds.
			unlockStatus = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			icon = (GLoader)GetChildAt(1);
			tipsLabel = (GTextField)GetChildAt(2);
			levelLabel = (GTextField)GetChildAt(3);
		}
	}
}
