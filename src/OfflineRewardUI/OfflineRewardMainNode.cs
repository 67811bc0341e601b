/*
 * Builds the OfflineRewardUI item OfflineRewardMainNode. On construction it caches an embedded
 * OfflineRewardNode as mainNode and a closeButton.
 */
namespace OfflineRewardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class OfflineRewardMainNode : GComponent
    {
        public OfflineRewardNode mainNode;
        public GButton closeButton;
        public const string URL = "ui://4ujne8btrj3j1";
        
        public static OfflineRewardMainNode CreateInstance()
        {
            return ((OfflineRewardMainNode)(UIPackage.CreateObject("OfflineRewardUI", "OfflineRewardMainNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // This cast throws unless OfflineRewardNode is registered for child 0's package item
            // before creation.
            this.mainNode = ((OfflineRewardNode)(this.GetChildAt(0)));
            this.closeButton = ((GButton)(this.GetChildAt(1)));
        }
    }
}
