/*
 * Binds the QuickBuyBtn button: one controller, a background image, a nested QuickBuyMaskIconNode
 * and two text fields, read by index after the base has built the children.
 */
namespace EducationUI
{
	public class QuickBuyBtn: FairyGUI.GButton
	{
		public FairyGUI.Controller canBuyStatus;
		public FairyGUI.GImage bg;
		public QuickBuyMaskIconNode iconNode;
		public FairyGUI.GTextField titleLabel;
		public FairyGUI.GTextField countLabel;

		public const string URL = "ui://i5c3g3lsfsg3a67";

		public QuickBuyBtn()
		{
		}

		public static QuickBuyBtn CreateInstance()
		{
			return (QuickBuyBtn)FairyGUI.UIPackage.CreateObject("EducationUI", "QuickBuyBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			canBuyStatus = GetControllerAt(0);
			bg = (FairyGUI.GImage)GetChildAt(0);
			// This cast needs QuickBuyMaskIconNode registered before the button is created, or it
			// throws.
			iconNode = (QuickBuyMaskIconNode)GetChildAt(1);
			titleLabel = (FairyGUI.GTextField)GetChildAt(2);
			countLabel = (FairyGUI.GTextField)GetChildAt(3);
		}
	}
}
