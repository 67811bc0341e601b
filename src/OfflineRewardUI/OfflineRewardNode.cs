/*
 * Wraps one offline-reward panel from the OfflineRewardUI package, exposing its first controller
 * and seven children as typed fields once FairyGUI builds it from package XML.
 */
using FairyGUI;

namespace OfflineRewardUI
{
    public class OfflineRewardNode : GComponent
    {
		public Controller hadVip;
		public GLabel titleNode;
		public GImage bg;
		public GTextField titleLabel;
		public GTextField countLabel;
		public GButton doubleBtn;
		public GButton tripleBtn;
		public VipNode vipNode;
		public const string URL = "ui://4ujne8btrj3j4";

		public static OfflineRewardNode CreateInstance()
		{
			// The cast holds only after OfflineRewardUIBinder.BindAll has registered URL for this
			// class; otherwise CreateObject builds a plain component and the cast throws.
			return (OfflineRewardNode)UIPackage.CreateObject("OfflineRewardUI", "OfflineRewardNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			hadVip = GetControllerAt(0);
			titleNode = (GLabel)GetChildAt(0);
			bg = (GImage)GetChildAt(1);
			titleLabel = (GTextField)GetChildAt(2);
			countLabel = (GTextField)GetChildAt(3);
			doubleBtn = (GButton)GetChildAt(4);
			tripleBtn = (GButton)GetChildAt(5);
			vipNode = (VipNode)GetChildAt(6);
		}
	}
}
