/*
 * Binds the TitleNode label from the CommonUI package, keeping its first child as an image once
 * base.ConstructFromXML has built the children.
 */
namespace CommonUI
{
	public class TitleNode: FairyGUI.GLabel
	{
		public FairyGUI.GImage titleBg;

		public const string URL = "ui://qplaitbvpvl9tags";

		public TitleNode()
		{
		}

		public static TitleNode CreateInstance()
		{
			return (TitleNode)FairyGUI.UIPackage.CreateObject("CommonUI", "TitleNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			titleBg = (FairyGUI.GImage)GetChildAt(0);
		}
	}
}
