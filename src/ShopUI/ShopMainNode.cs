/*
 * Shop window wrapper with two close buttons, the ShopNode body and two graph markers, fetched
 * from children 0–4 after base construction.
 */
using FairyGUI;

namespace ShopUI
{
    public class ShopMainNode : GComponent
    {
		public GButton fullScreenCloseButton;
		public ShopNode mainNode;
		public GButton closeButton;
		public GGraph closeGuideNode;
		public GGraph tapGuideNode;
		public const string URL = "ui://5l51tv0dl6xw2";

		public static ShopMainNode CreateInstance()
		{
			return (ShopMainNode)UIPackage.CreateObject("ShopUI", "ShopMainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			fullScreenCloseButton = (GButton)GetChildAt(0);
			// ShopNode is registered by a literal URL in ShopUIBinder, and that registration must
			// come before this panel is created.
			mainNode = (ShopNode)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			closeGuideNode = (GGraph)GetChildAt(3);
			tapGuideNode = (GGraph)GetChildAt(4);
		}
	}
}
