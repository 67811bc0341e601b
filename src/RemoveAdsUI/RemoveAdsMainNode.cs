/*
 * Outer remove-ads panel holding a RemoveAdsNode at child 0 and a close button at child 1.
 */
using FairyGUI;

namespace RemoveAdsUI
{
    public class RemoveAdsMainNode : GComponent
    {
		public RemoveAdsNode mainNode;
		public GButton closeButton;
		public const string URL = "ui://z5wxuz5de8ol1";

		public static RemoveAdsMainNode CreateInstance()
		{
			return (RemoveAdsMainNode)UIPackage.CreateObject("RemoveAdsUI", "RemoveAdsMainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			// Requires RemoveAdsNode's extension to be registered first, as RemoveAdsUIBinder
			// does.
			mainNode = (RemoveAdsNode)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
		}
	}
}
