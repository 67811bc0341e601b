/*
 * Binds the EduCommonBtn button from the EducationUI package, keeping its first controller and its
 * first child, an image, after the base has parsed the XML.
 */
namespace EducationUI
{
	public class EduCommonBtn: FairyGUI.GButton
	{
		public FairyGUI.Controller iconStatus;
		public FairyGUI.GImage bg;

		public const string URL = "ui://i5c3g3lsl6xwtadivc";

		public EduCommonBtn()
		{
		}

		public static EduCommonBtn CreateInstance()
		{
			return (EduCommonBtn)FairyGUI.UIPackage.CreateObject("EducationUI", "EduCommonBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			iconStatus = GetControllerAt(0);
			bg = (FairyGUI.GImage)GetChildAt(0);
		}
	}
}
