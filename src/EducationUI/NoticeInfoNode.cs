/*
 * Binds the NoticeInfoNode label, keeping its background image and its title text field, children
 * 0 and 1, which exist only after base.ConstructFromXML has run.
 */
namespace EducationUI
{
	public class NoticeInfoNode: FairyGUI.GLabel
	{
		public FairyGUI.GImage bg;
		public FairyGUI.GTextField titleLabel;

		public const string URL = "ui://i5c3g3lstj1utadiw0";

		public NoticeInfoNode()
		{
		}

		public static NoticeInfoNode CreateInstance()
		{
			return (NoticeInfoNode)FairyGUI.UIPackage.CreateObject("EducationUI", "NoticeInfoNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (FairyGUI.GImage)GetChildAt(0);
			titleLabel = (FairyGUI.GTextField)GetChildAt(1);
		}
	}
}
