/*
 * Builds the MergeFoodUI item NextFoodNode. On construction it caches two text fields, nextLabel
 * and nextTipsLabel, around a nextBg image.
 */
namespace MergeFoodUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class NextFoodNode : GComponent
    {
        public GTextField nextLabel;
        public GImage nextBg;
        public GTextField nextTipsLabel;
        public const string URL = "ui://i3j9afomk91g7";
        
        public static NextFoodNode CreateInstance()
        {
            return ((NextFoodNode)(UIPackage.CreateObject("MergeFoodUI", "NextFoodNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.nextLabel = ((GTextField)(this.GetChildAt(0)));
            this.nextBg = ((GImage)(this.GetChildAt(1)));
            // Children 0 and 2 are both text fields, so swapping them in the package would not
            // throw but would fill the wrong label.
            this.nextTipsLabel = ((GTextField)(this.GetChildAt(2)));
        }
    }
}
