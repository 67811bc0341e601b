/*
 * Button that binds three images, a title text field and a group from its children, skipping index
 * 4.
 */
using FairyGUI;

namespace SettingUI
{
    public class MusicComboBoxButton : GButton
    {
		public GImage bg;
		public GImage bg1;
		public GImage getIcon;
		public GTextField titleLabel;
		public GGroup titleGroup;
		public const string URL = "ui://oo5yv8k9cabz9";

		public static MusicComboBoxButton CreateInstance()
		{
			return (MusicComboBoxButton)UIPackage.CreateObject("SettingUI", "MusicComboBoxButton");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
			bg1 = (GImage)GetChildAt(1);
			getIcon = (GImage)GetChildAt(2);
			titleLabel = (GTextField)GetChildAt(3);
			// GetChildAt counts group objects as children too, which is why the group is read at
			// index 5 here.
			titleGroup = (GGroup)GetChildAt(5);
		}
	}
}
