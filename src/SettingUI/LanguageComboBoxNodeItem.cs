/*
 * Button used as a language list item; CreateInstance builds it from the SettingUI package, and
 * ConstructFromXML binds its four background images by child indices 0 to 3.
 */
using FairyGUI;


namespace SettingUI
{
	public class LanguageComboBoxNodeItem : GButton
	{
		public GImage bg1;
		public GImage bg2;
		public GImage bg3;
		public GImage bg4;
		public const string URL = "ui://oo5yv8k9cabz4";

		public static LanguageComboBoxNodeItem CreateInstance()
		{
			return (LanguageComboBoxNodeItem)UIPackage.CreateObject("SettingUI", "LanguageComboBoxNodeItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg1 = (GImage)GetChildAt(0);
			bg2 = (GImage)GetChildAt(1);
			bg3 = (GImage)GetChildAt(2);
			bg4 = (GImage)GetChildAt(3);
		}
	}
}
