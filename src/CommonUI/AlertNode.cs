/*
 * Defines typed classes for the CommonUI alert dialog. An outer AlertNode wraps an
 * AlertContentNode, which holds a rich text body and confirm, cancel and close buttons; the first
 * two are classes from this file. Each ConstructFromXML override fills its fields by index after
 * the base call. No binder lives here: CommonUIBinder.BindAll registers all four classes under
 * string literals equal to their URL constants.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace CommonUI
{
	public class AlertCancelButton: GButton
	{
		public GImage background;
		public const string URL = "ui://qplaitbvm3bp1c";

		public static AlertCancelButton CreateInstance()
		{
			return (AlertCancelButton)UIPackage.CreateObject("CommonUI", "AlertCancelButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GImage)GetChildAt(0);
		}
	}

	public class AlertConfirmButton: GButton
	{
		public Controller status;
		public GImage bg;
		public const string URL = "ui://qplaitbvpfu211";

		public static AlertConfirmButton CreateInstance()
		{
			return (AlertConfirmButton)UIPackage.CreateObject("CommonUI", "AlertConfirmButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
		}
	}

	public class AlertContentNode: GComponent
	{
		public Controller status;
		public GLabel background;
		public GRichTextField contentLabel;
		public AlertConfirmButton confirmButton;
		public AlertCancelButton cancelButton;
		public GButton closeButton;
		public const string URL = "ui://qplaitbvm5umta7d";

		public static AlertContentNode CreateInstance()
		{
			return (AlertContentNode)UIPackage.CreateObject("CommonUI", "AlertContentNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			background = (GLabel)GetChildAt(0);
			contentLabel = (GRichTextField)GetChildAt(1);
			// These two casts succeed only when the confirm and cancel items are registered too,
			// since they are built as children of this node.
			confirmButton = (AlertConfirmButton)GetChildAt(2);
			cancelButton = (AlertCancelButton)GetChildAt(3);
			closeButton = (GButton)GetChildAt(4);
		}
	}

	public class AlertNode: GComponent
	{
		public AlertContentNode contentNode;
		public const string URL = "ui://qplaitbvg7oo0";

		public static AlertNode CreateInstance()
		{
			return (AlertNode)UIPackage.CreateObject("CommonUI", "AlertNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The content panel is the only named child, and the dialog's controls are reached
			// through its fields.
			contentNode = (AlertContentNode)GetChildAt(0);
		}
	}
}
