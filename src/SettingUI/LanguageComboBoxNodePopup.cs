/*
 * Popup component for the language combo box that keeps only its list, which sits at child index
 * 1; child 0 is not bound.
 */
using FairyGUI;

namespace SettingUI
{
    public class LanguageComboBoxNodePopup : GComponent
    {
		public GList list;
		public const string URL = "ui://oo5yv8k9cabz5";

		public static LanguageComboBoxNodePopup CreateInstance()
		{
			return (LanguageComboBoxNodePopup)UIPackage.CreateObject("SettingUI", "LanguageComboBoxNodePopup");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			list = (GList)GetChildAt(1);
		}
	}
}
