/*
 * Locked-chef panel in ShopUI holding a background image and title and tips text fields, read from
 * children 0–2 after base construction.
 */
using FairyGUI;

namespace ShopUI
{
    public class ChefLockNode : GComponent
    {
		public GImage bg;
		public GTextField titleLabel;
		public GTextField tipsLabel;
		public const string URL = "ui://5l51tv0d8nzti";

		public static ChefLockNode CreateInstance()
		{
			return (ChefLockNode)UIPackage.CreateObject("ShopUI", "ChefLockNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
			titleLabel = (GTextField)GetChildAt(1);
			tipsLabel = (GTextField)GetChildAt(2);
		}
	}
}
