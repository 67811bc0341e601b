/*
 * Builds the InterstitialUI item SpeedUpNode. It caches only its text field at child index 1 as
 * countLabel.
 */
namespace InterstitialUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class SpeedUpNode : GComponent
    {
        public GTextField countLabel;
        public const string URL = "ui://68qdzcxgtxbtb";
        
        public static SpeedUpNode CreateInstance()
        {
            return ((SpeedUpNode)(UIPackage.CreateObject("InterstitialUI", "SpeedUpNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 gets no field and stays reachable only through the child list.
            this.countLabel = ((GTextField)(this.GetChildAt(1)));
        }
    }
}
