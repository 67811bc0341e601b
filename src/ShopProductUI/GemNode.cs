/*
 * Shop product widget that shows gems, binding a background, an icon and a count text field from
 * children 0–2 after base construction.
 */
using FairyGUI;

namespace ShopProductUI
{
    public class GemNode : GComponent
    {
		public GImage bg;
		public GImage icon;
		public GTextField countLabel;
		public const string URL = "ui://r9o317d4peuvk";

		public static GemNode CreateInstance()
		{
			return (GemNode)UIPackage.CreateObject("ShopProductUI", "GemNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
			icon = (GImage)GetChildAt(1);
			countLabel = (GTextField)GetChildAt(2);
		}
	}
}
