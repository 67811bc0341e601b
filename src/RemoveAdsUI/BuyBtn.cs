/*
 * Button in RemoveAdsUI that binds its first child as a background image after base button setup.
 */
using FairyGUI;

namespace RemoveAdsUI
{
    public class BuyBtn : GButton
    {
		public GImage bg;
		public const string URL = "ui://z5wxuz5de8ol2";

		public static BuyBtn CreateInstance()
		{
			return (BuyBtn)UIPackage.CreateObject("RemoveAdsUI", "BuyBtn");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
		}
	}
}
