/*
 * Builds the InterstitialUI item InterstitialMainNode. It caches its single bound child, an
 * InterstitialNode, as mainNode.
 */
namespace InterstitialUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class InterstitialMainNode : GComponent
    {
        public InterstitialNode mainNode;
        public const string URL = "ui://68qdzcxgtxbtc";
        
        public static InterstitialMainNode CreateInstance()
        {
            return ((InterstitialMainNode)(UIPackage.CreateObject("InterstitialUI", "InterstitialMainNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // This cast needs InterstitialNode registered by InterstitialUIBinder before creation.
            this.mainNode = ((InterstitialNode)(this.GetChildAt(0)));
        }
    }
}
