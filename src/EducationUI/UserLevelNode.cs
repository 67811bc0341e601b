/*
 * Binds the UserLevelNode component, caching two controllers and nine children: an image, three
 * text fields, a progress bar, a loader, a fourth text field, a group and a button. Child 0 gets
 * no field, so binding starts at index 1.
 */
namespace EducationUI
{
	public class UserLevelNode: FairyGUI.GComponent
	{
		public FairyGUI.Controller eventType;
		public FairyGUI.Controller aniStatus;
		public FairyGUI.GImage levelIcon;
		public FairyGUI.GTextField levelLabel;
		public FairyGUI.GTextField totalGoldLabel;
		public FairyGUI.GTextField outputGoldLabel;
		public FairyGUI.GProgressBar expBar;
		public FairyGUI.GLoader eventGoldIcon;
		public FairyGUI.GTextField eventGoldLabel;
		public FairyGUI.GGroup eventGroup;
		public FairyGUI.GButton eventBtn;

		public const string URL = "ui://i5c3g3lsfsg3tadiv5";

		public UserLevelNode()
		{
		}

		public static UserLevelNode CreateInstance()
		{
			return (UserLevelNode)FairyGUI.UIPackage.CreateObject("EducationUI", "UserLevelNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			eventType = GetControllerAt(0);
			aniStatus = GetControllerAt(1);
			levelIcon = (FairyGUI.GImage)GetChildAt(1);
			levelLabel = (FairyGUI.GTextField)GetChildAt(2);
			totalGoldLabel = (FairyGUI.GTextField)GetChildAt(3);
			outputGoldLabel = (FairyGUI.GTextField)GetChildAt(4);
			expBar = (FairyGUI.GProgressBar)GetChildAt(5);
			eventGoldIcon = (FairyGUI.GLoader)GetChildAt(6);
			eventGoldLabel = (FairyGUI.GTextField)GetChildAt(7);
			// A GGroup is an entry in the child list itself, which is why it takes index 8 between
			// the text field and the button.
			eventGroup = (FairyGUI.GGroup)GetChildAt(8);
			eventBtn = (FairyGUI.GButton)GetChildAt(9);
		}
	}
}
