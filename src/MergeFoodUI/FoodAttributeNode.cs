/*
 * Builds the MergeFoodUI item FoodAttributeNode as a FairyGUI label. It caches a FoodBarBgNode
 * progress bar and a popularityGroup.
 */
namespace MergeFoodUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class FoodAttributeNode : GLabel
    {
        public FoodBarBgNode bar;
        public GGroup popularityGroup;
        public const string URL = "ui://i3j9afomk91g5";
        
        public static FoodAttributeNode CreateInstance()
        {
            return ((FoodAttributeNode)(UIPackage.CreateObject("MergeFoodUI", "FoodAttributeNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 is unbound. This cast needs FoodBarBgNode registered by MergeFoodUIBinder
            // first.
            this.bar = ((FoodBarBgNode)(this.GetChildAt(1)));
            this.popularityGroup = ((GGroup)(this.GetChildAt(2)));
        }
    }
}
