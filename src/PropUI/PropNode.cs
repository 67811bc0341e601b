/*
 * Body of the prop panel, binding eleven children in index order 0–10 to typed fields, among them
 * the ActionBarNode progress bar and the ad and gem buttons.
 */
using FairyGUI;

namespace PropUI
{
    public class PropNode : GComponent
    {
		public GLabel titleNode;
		public GImage bg;
		public GImage bg2;
		public GComponent propNode;
		public GComponent propDescIcon;
		public GTextField actionLabel;
		public GTextField timeLabel;
		public ActionBarNode actionBar;
		public GTextField tipsLabel;
		public GButton adBtn;
		public GButton gemBtn;
		public const string URL = "ui://4f2p2pe0rj3j5";

		public static PropNode CreateInstance()
		{
			return (PropNode)UIPackage.CreateObject("PropUI", "PropNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			// Base construction must come first, since it creates the children that the GetChildAt
			// calls below read.
			base.ConstructFromXML(xml);
			
			titleNode = (GLabel)GetChildAt(0);
			bg = (GImage)GetChildAt(1);
			bg2 = (GImage)GetChildAt(2);
			propNode = (GComponent)GetChildAt(3);
			propDescIcon = (GComponent)GetChildAt(4);
			actionLabel = (GTextField)GetChildAt(5);
			timeLabel = (GTextField)GetChildAt(6);
			// Index 7 must hold the ActionBarNode item, or this cast throws.
			actionBar = (ActionBarNode)GetChildAt(7);
			tipsLabel = (GTextField)GetChildAt(8);
			adBtn = (GButton)GetChildAt(9);
			gemBtn = (GButton)GetChildAt(10);
		}
	}
}
