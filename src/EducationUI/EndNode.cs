/*
 * Binds the EndNode component, caching its controller, a table icon, an end icon and five food
 * icon loaders in fields after the base has built the children from XML.
 */
namespace EducationUI
{
	public class EndNode: FairyGUI.GComponent
	{
		public FairyGUI.Controller eventType;
		public FairyGUI.GLoader tableIcon;
		public FairyGUI.GLoader endIcon;
		public FairyGUI.GLoader foodIcon1;
		public FairyGUI.GLoader foodIcon2;
		public FairyGUI.GLoader foodIcon3;
		public FairyGUI.GLoader foodIcon4;
		public FairyGUI.GLoader foodIcon5;

		public const string URL = "ui://i5c3g3lsfsg3tadiuu";

		public EndNode()
		{
		}

		public static EndNode CreateInstance()
		{
			return (EndNode)FairyGUI.UIPackage.CreateObject("EducationUI", "EndNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			eventType = GetControllerAt(0);
			// Children 0 and 1 get no field and binding starts at index 2, so each field depends
			// on the order of the children in the package.
			tableIcon = (FairyGUI.GLoader)GetChildAt(2);
			endIcon = (FairyGUI.GLoader)GetChildAt(3);
			foodIcon1 = (FairyGUI.GLoader)GetChildAt(4);
			foodIcon2 = (FairyGUI.GLoader)GetChildAt(5);
			foodIcon3 = (FairyGUI.GLoader)GetChildAt(6);
			foodIcon4 = (FairyGUI.GLoader)GetChildAt(7);
			foodIcon5 = (FairyGUI.GLoader)GetChildAt(8);
		}
	}
}
