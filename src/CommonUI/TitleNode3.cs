/*
 * Binds the TitleNode3 label in the same way as TitleNode: after the base builds the children from
 * XML, child 0 is cast to an image and kept.
 */
namespace CommonUI
{
	public class TitleNode3: FairyGUI.GLabel
	{
		public FairyGUI.GImage titleBg;

		public const string URL = "ui://qplaitbvozg7tahk";

		public TitleNode3()
		{
		}

		public static TitleNode3 CreateInstance()
		{
			return (TitleNode3)FairyGUI.UIPackage.CreateObject("CommonUI", "TitleNode3");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			titleBg = (FairyGUI.GImage)GetChildAt(0);
		}
	}
}
