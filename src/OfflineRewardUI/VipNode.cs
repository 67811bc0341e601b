/*
 * Button subclass for the VipNode item that binds its child 0 and child 2 to fields after base
 * setup, leaving child 1 unbound.
 */
using FairyGUI;

namespace OfflineRewardUI
{
    public class VipNode : GButton
    {
		public GImage bg2;
		public GTextField vipLabel;
		public const string URL = "ui://4ujne8btkp1z8";

		public static VipNode CreateInstance()
		{
			return (VipNode)UIPackage.CreateObject("OfflineRewardUI", "VipNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg2 = (GImage)GetChildAt(0);
			vipLabel = (GTextField)GetChildAt(2);
		}
	}
}
