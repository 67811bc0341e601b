/*
 * Top-level PropUI panel holding two close buttons, the nested PropNode and two graph markers, all
 * fetched by child index after base construction.
 */
using FairyGUI;

namespace PropUI
{
    public class PropMainNode : GComponent
    {
		public GButton fullScreenCloseButton;
		public PropNode mainNode;
		public GButton closeButton;
		public GGraph buyGuideNode;
		public GGraph closeGuideNode;
		public const string URL = "ui://4f2p2pe0rj3j0";

		public static PropMainNode CreateInstance()
		{
			return (PropMainNode)UIPackage.CreateObject("PropUI", "PropMainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			fullScreenCloseButton = (GButton)GetChildAt(0);
			// The cast to PropNode works only if PropUIBinder registered PropNode before this
			// component was built.
			mainNode = (PropNode)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			buyGuideNode = (GGraph)GetChildAt(3);
			closeGuideNode = (GGraph)GetChildAt(4);
		}
	}
}
