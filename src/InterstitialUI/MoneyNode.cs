/*
 * Builds the InterstitialUI item MoneyNode. On construction it caches an icon image at index 0 and
 * a titleLabel text field at index 1.
 */
namespace InterstitialUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class MoneyNode : GComponent
    {
        public GImage icon;
        public GTextField titleLabel;
        public const string URL = "ui://68qdzcxgtxbta";
        
        public static MoneyNode CreateInstance()
        {
            return ((MoneyNode)(UIPackage.CreateObject("InterstitialUI", "MoneyNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.icon = ((GImage)(this.GetChildAt(0)));
            // Both casts depend on the package keeping this child order.
            this.titleLabel = ((GTextField)(this.GetChildAt(1)));
        }
    }
}
