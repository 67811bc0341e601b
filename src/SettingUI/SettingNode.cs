/*
 * Settings body that fetches children 1–7 into fields, leaving child 0 unbound, including the
 * language combo box and the music, sound, restore and support buttons.
 */
using FairyGUI;

namespace SettingUI
{
    public class SettingNode : GComponent
    {
		public GImage bg;
		public GTextField languageLabel;
		public LanguageComboBoxNode languageBtn;
		public MusicComboBoxButton musicBtn;
		public SoundComboBoxButton soundBtn;
		public RestoreButton restireBtn;
		public SupportButton supportBtn;
		public const string URL = "ui://oo5yv8k9l1yb0";

		public static SettingNode CreateInstance()
		{
			return (SettingNode)UIPackage.CreateObject("SettingUI", "SettingNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(1);
			languageLabel = (GTextField)GetChildAt(2);
			// Each of these casts to a custom class holds only after SettingUIBinder.BindAll has
			// registered that class.
			languageBtn = (LanguageComboBoxNode)GetChildAt(3);
			musicBtn = (MusicComboBoxButton)GetChildAt(4);
			soundBtn = (SoundComboBoxButton)GetChildAt(5);
			restireBtn = (RestoreButton)GetChildAt(6);
			supportBtn = (SupportButton)GetChildAt(7);
		}
	}
}
