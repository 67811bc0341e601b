/*
 * Builds the MergeFoodUI item FoodBarBgNode as a FairyGUI progress bar. After the bar's own setup
 * it caches its first child as bg.
 */
namespace MergeFoodUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class FoodBarBgNode : GProgressBar
    {
        public GImage bg;
        public const string URL = "ui://i3j9afomlg0v3";
        
        public static FoodBarBgNode CreateInstance()
        {
            return ((FoodBarBgNode)(UIPackage.CreateObject("MergeFoodUI", "FoodBarBgNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = ((GImage)(this.GetChildAt(0)));
        }
    }
}
