/*
 * Settings button that stores its first child, an image, in bg after the base GButton reads its
 * XML.
 */
using FairyGUI;

namespace SettingUI
{
    public class RestoreButton : GButton
    {
		public GImage bg;
		public const string URL = "ui://oo5yv8k9cabzb";

		public static RestoreButton CreateInstance()
		{
			return (RestoreButton)UIPackage.CreateObject("SettingUI", "RestoreButton");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
		}
	}
}
