/*
 * Settings window wrapper: a full-screen close button, the SettingNode body and a second close
 * button, bound from children 0–2.
 */
using FairyGUI;

namespace SettingUI
{
    public class SettingMainNode : GComponent
    {
		public GButton fullScreenCloseButton;
		public SettingNode mainNode;
		public GButton closeButton;
		public const string URL = "ui://oo5yv8k9h7o83";

		public static SettingMainNode CreateInstance()
		{
			return (SettingMainNode)UIPackage.CreateObject("SettingUI", "SettingMainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			fullScreenCloseButton = (GButton)GetChildAt(0);
			// This cast needs SettingNode registered by SettingUIBinder first.
			mainNode = (SettingNode)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
		}
	}
}
