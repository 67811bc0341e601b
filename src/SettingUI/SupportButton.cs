/*
 * Support button in SettingUI; after the base button parses its XML, child 0 is stored as a
 * background image.
 */
using FairyGUI;

namespace SettingUI
{
    public class SupportButton : GButton
    {
		public GImage bg;
		public const string URL = "ui://oo5yv8k9cabzc";

		public static SupportButton CreateInstance()
		{
			return (SupportButton)UIPackage.CreateObject("SettingUI", "SupportButton");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
		}
	}
}
