/*
 * Chef tile with an unlock-state controller and two loaders for background and icon, taken from
 * controller 0 and children 0–1.
 */
using FairyGUI;

namespace ShopUI
{
    public class ChefNode : GComponent
    {
		public Controller unlockStatus;
		public GLoader bg;
		public GLoader icon;
		public const string URL = "ui://5l51tv0dqs2wb";

		public static ChefNode CreateInstance()
		{
			return (ChefNode)UIPackage.CreateObject("ShopUI", "ChefNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			unlockStatus = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			icon = (GLoader)GetChildAt(1);
		}
	}
}
