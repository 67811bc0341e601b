/*
 * Binds the StartNode component: one controller, a text field, a nested KitchenTableNode and an
 * image, taken from children 2 to 4 after the base has built them.
 */
namespace EducationUI
{
	public class StartNode: FairyGUI.GComponent
	{
		public FairyGUI.Controller eventType;
		public FairyGUI.GTextField circleLabel;
		public KitchenTableNode kitchenTableNode;
		public FairyGUI.GImage icon;

		public const string URL = "ui://i5c3g3lsfsg3tadiut";

		public StartNode()
		{
		}

		public static StartNode CreateInstance()
		{
			return (StartNode)FairyGUI.UIPackage.CreateObject("EducationUI", "StartNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			eventType = GetControllerAt(0);
			circleLabel = (FairyGUI.GTextField)GetChildAt(2);
			// KitchenTableNode has to be registered by EducationUIBinder before creation, or this
			// cast throws.
			kitchenTableNode = (KitchenTableNode)GetChildAt(3);
			icon = (FairyGUI.GImage)GetChildAt(4);
		}
	}
}
