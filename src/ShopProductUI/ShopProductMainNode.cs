/*
 * Shop product screen binding a background graph, two labels, the product list and a close button
 * from children 0–4.
 */
using FairyGUI;

namespace ShopProductUI
{
    public class ShopProductMainNode : GComponent
    {
		public GGraph bg;
		public GLabel titleNode;
		public GLabel resourceNode;
		public GList list;
		public GButton closeButton;
		public const string URL = "ui://r9o317d4peuva";

		public static ShopProductMainNode CreateInstance()
		{
			return (ShopProductMainNode)UIPackage.CreateObject("ShopProductUI", "ShopProductMainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			// All five casts assume the child order set in the package; moving a child in the
			// package editor breaks the matching cast.
			bg = (GGraph)GetChildAt(0);
			titleNode = (GLabel)GetChildAt(1);
			resourceNode = (GLabel)GetChildAt(2);
			list = (GList)GetChildAt(3);
			closeButton = (GButton)GetChildAt(4);
		}
	}
}
