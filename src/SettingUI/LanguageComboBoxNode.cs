/*
 * Combo box for choosing a language. Each time the dropdown list is rendered, it marks the item
 * whose name equals the current language as selected.
 */
using FairyGUI;
using CommonUI;

namespace SettingUI
{
	public class LanguageComboBoxNode : GComboBox
	{
		public GImage iconNode;
		public GImage arrorIcon;
		public const string URL = "ui://oo5yv8k9cabz6";

		protected override void RenderDropdownList()
		{
			base.RenderDropdownList();
			var currentLanguage = Common.GetCurrentLanguage();
			foreach (var item in _list.GetChildren())
			{
				var languageItem = item.asButton;
				// Item names must equal the identifiers that GetCurrentLanguage returns. Other
				// items are not deselected here.
				if (item.name == currentLanguage)
				{
					languageItem.selected = true;
				}
			}
		}

		public static LanguageComboBoxNode CreateInstance()
		{
			return (LanguageComboBoxNode)UIPackage.CreateObject("SettingUI", "LanguageComboBoxNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Binds the icon and arrow by child indices 5 and 6 in the package layout.
			iconNode = (GImage)GetChildAt(5);
			arrorIcon = (GImage)GetChildAt(6);
		}
	}
}
