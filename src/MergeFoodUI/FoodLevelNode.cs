/*
 * Builds the MergeFoodUI item FoodLevelNode. On construction it caches a levelBg image and the
 * levelLabel text field above it.
 */
namespace MergeFoodUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class FoodLevelNode : GComponent
    {
        public GImage levelBg;
        public GTextField levelLabel;
        public const string URL = "ui://i3j9afomk91g6";
        
        public static FoodLevelNode CreateInstance()
        {
            return ((FoodLevelNode)(UIPackage.CreateObject("MergeFoodUI", "FoodLevelNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.levelBg = ((GImage)(this.GetChildAt(0)));
            // Both casts assume this package child order.
            this.levelLabel = ((GTextField)(this.GetChildAt(1)));
        }
    }
}
