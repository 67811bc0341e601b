/*
 * Binds a label that holds a NoticeInfoNode as its first child plus one transition, playAni; the
 * child cast works only when NoticeInfoNode is registered by EducationUIBinder.
 */
namespace EducationUI
{
	public class NoticeInformationNode: FairyGUI.GLabel
	{
		public NoticeInfoNode infoNode;
		public FairyGUI.Transition playAni;

		public const string URL = "ui://i5c3g3lstj1utadivz";

		public NoticeInformationNode()
		{
		}

		public static NoticeInformationNode CreateInstance()
		{
			return (NoticeInformationNode)FairyGUI.UIPackage.CreateObject("EducationUI", "NoticeInformationNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			infoNode = (NoticeInfoNode)GetChildAt(0);
			playAni = GetTransitionAt(0);
		}
	}
}
