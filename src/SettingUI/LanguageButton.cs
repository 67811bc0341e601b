/*
 * SettingUI button that keeps its first child as a background image and is created from its
 * package name and item name.
 */
using FairyGUI;

namespace SettingUI
{
    public class LanguageButton : GButton
    {
		public GImage bg;
		public const string URL = "ui://oo5yv8k9h7o81";

		public static LanguageButton CreateInstance()
		{
			return (LanguageButton)UIPackage.CreateObject("SettingUI", "LanguageButton");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
		}
	}
}
