/*
 * Binds a component whose only bound child is a loader at index 0; QuickBuyBtn expects its child 1
 * to be of this class.
 */
namespace EducationUI
{
	public class QuickBuyMaskIconNode: FairyGUI.GComponent
	{
		public FairyGUI.GLoader icon;

		public const string URL = "ui://i5c3g3lsfsg3a68";

		public QuickBuyMaskIconNode()
		{
		}

		public static QuickBuyMaskIconNode CreateInstance()
		{
			return (QuickBuyMaskIconNode)FairyGUI.UIPackage.CreateObject("EducationUI", "QuickBuyMaskIconNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			icon = (FairyGUI.GLoader)GetChildAt(0);
		}
	}
}
