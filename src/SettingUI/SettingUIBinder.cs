/*
 * Registers eleven SettingUI package items with their classes, either through a class URL constant
 * or through a literal URL.
 */
using FairyGUI;

namespace SettingUI
{
    public class SettingUIBinder
    {
        /// <summary>
        /// Call once before UIPackage creates any SettingUI object; objects created earlier are
        /// plain FairyGUI components and fail the casts in CreateInstance and ConstructFromXML.
        /// </summary>
        public static void BindAll()
        {
            // Three items are registered by literal URL strings, so changing their URLs in the
            // package means editing these strings here.
            UIObjectFactory.SetPackageItemExtension("ui://oo5yv8k9cabz4", typeof(LanguageComboBoxNodeItem));
            UIObjectFactory.SetPackageItemExtension(LanguageComboBoxNodePopup.URL, typeof(LanguageComboBoxNodePopup));
            UIObjectFactory.SetPackageItemExtension("ui://oo5yv8k9cabz6", typeof(LanguageComboBoxNode));
            UIObjectFactory.SetPackageItemExtension(MusicComboBoxButton.URL, typeof(MusicComboBoxButton));
            UIObjectFactory.SetPackageItemExtension(SoundComboBoxButton.URL, typeof(SoundComboBoxButton));
            UIObjectFactory.SetPackageItemExtension(RestoreButton.URL, typeof(RestoreButton));
            UIObjectFactory.SetPackageItemExtension(SupportButton.URL, typeof(SupportButton));
            UIObjectFactory.SetPackageItemExtension(LanguageButton.URL, typeof(LanguageButton));
            UIObjectFactory.SetPackageItemExtension(LanguageCellNode.URL, typeof(LanguageCellNode));
            UIObjectFactory.SetPackageItemExtension(SettingMainNode.URL, typeof(SettingMainNode));
            UIObjectFactory.SetPackageItemExtension(SettingNode.URL, typeof(SettingNode));
        }
    }
}
