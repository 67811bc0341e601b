/*
 * Language list cell: a button whose first controller and first child, a loader, are stored after
 * base construction.
 */
using FairyGUI;

namespace SettingUI
{
    public class LanguageCellNode : GButton
    {
		public Controller selectStatus;
		public GLoader bg;
		public const string URL = "ui://oo5yv8k9h7o82";

		public static LanguageCellNode CreateInstance()
		{
			return (LanguageCellNode)UIPackage.CreateObject("SettingUI", "LanguageCellNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			// Controllers are read by index, so reordering them in the package changes what
			// selectStatus refers to.
			selectStatus = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
		}
	}
}
