/*
 * Content of the remove-ads panel: three images, two text fields and a BuyBtn, fetched from
 * children 0–5 once the base component has parsed its XML.
 */
using FairyGUI;

namespace RemoveAdsUI
{
    public class RemoveAdsNode : GComponent
    {
		public GImage bg;
		public GImage bg1;
		public GImage removeIcon;
		public GTextField titleLabel;
		public GTextField tipsLabel;
		public BuyBtn buyBtn;
		public const string URL = "ui://z5wxuz5de8ol3";

		public static RemoveAdsNode CreateInstance()
		{
			return (RemoveAdsNode)UIPackage.CreateObject("RemoveAdsUI", "RemoveAdsNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
			bg1 = (GImage)GetChildAt(1);
			removeIcon = (GImage)GetChildAt(2);
			titleLabel = (GTextField)GetChildAt(3);
			tipsLabel = (GTextField)GetChildAt(4);
			// The BuyBtn cast depends on that item being registered before this panel is created.
			buyBtn = (BuyBtn)GetChildAt(5);
		}
	}
}
