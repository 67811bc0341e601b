/*
 * Builds the InterstitialUI item GoldPlateNode. It keeps only its text field at child index 2,
 * countLabel, for callers to set.
 */
namespace InterstitialUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GoldPlateNode : GComponent
    {
        public GTextField countLabel;
        public const string URL = "ui://68qdzcxgtxbt9";
        
        public static GoldPlateNode CreateInstance()
        {
            return ((GoldPlateNode)(UIPackage.CreateObject("InterstitialUI", "GoldPlateNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 and 1 have no field and are reached only through the child list.
            this.countLabel = ((GTextField)(this.GetChildAt(2)));
        }
    }
}
