/*
 * Popup title bar in ShopUI that keeps a title background image and a title text field from
 * children 0 and 1.
 */
using FairyGUI;

namespace ShopUI
{
    public class PopupTitleNode : GComponent
    {
		public GImage titleBg;
		public GTextField titleLabel;
		public const string URL = "ui://5l51tv0drj3j7";

		public static PopupTitleNode CreateInstance()
		{
			return (PopupTitleNode)UIPackage.CreateObject("ShopUI", "PopupTitleNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			titleBg = (GImage)GetChildAt(0);
			titleLabel = (GTextField)GetChildAt(1);
		}
	}
}
