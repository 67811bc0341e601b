/*
 * Binds the FacebookMainNode component: three buttons, a nested FacebookNode and one transition,
 * showInAni, read by index after the base call builds them. The FacebookNode cast at index 1 needs
 * that type registered with the object factory beforehand.
 */
namespace FacebookUI
{
	public class FacebookMainNode: FairyGUI.GComponent
	{
		public FairyGUI.GButton fullScreenCloseButton;
		public FacebookNode mainNode;
		public FairyGUI.GButton iconNode;
		public FairyGUI.GButton closeButton;
		public FairyGUI.Transition showInAni;

		public const string URL = "ui://03iy8gtlzgq00";

		public FacebookMainNode()
		{
		}

		public static FacebookMainNode CreateInstance()
		{
			return (FacebookMainNode)FairyGUI.UIPackage.CreateObject("FacebookUI", "FacebookMainNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			fullScreenCloseButton = (FairyGUI.GButton)GetChildAt(0);
			mainNode = (FacebookNode)GetChildAt(1);
			iconNode = (FairyGUI.GButton)GetChildAt(2);
			closeButton = (FairyGUI.GButton)GetChildAt(3);
			showInAni = GetTransitionAt(0);
		}
	}
}
