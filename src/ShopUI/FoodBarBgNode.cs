/*
 * Progress bar subclass in ShopUI that stores child 0 as an image after the base progress bar
 * parses its XML.
 */
using FairyGUI;

namespace ShopUI
{
    public class FoodBarBgNode : GProgressBar
    {
		public GImage bg;
		public const string URL = "ui://5l51tv0dl6xw4";

		public static FoodBarBgNode CreateInstance()
		{
			return (FoodBarBgNode)UIPackage.CreateObject("ShopUI", "FoodBarBgNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
		}
	}
}
