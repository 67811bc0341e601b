/*
 * Builds the LevelUpUI item LevelBarRewardNode. On construction it caches an embedded
 * LevelRewardNode and a rewardLabel text field.
 */
namespace LevelUpUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class LevelBarRewardNode : GComponent
    {
        public LevelRewardNode rewardNode;
        public GTextField rewardLabel;
        public const string URL = "ui://i9ryl1xmrhqpb";
        
        public static LevelBarRewardNode CreateInstance()
        {
            return ((LevelBarRewardNode)(UIPackage.CreateObject("LevelUpUI", "LevelBarRewardNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The LevelRewardNode cast at index 0 needs that class registered before this item is
            // created.
            this.rewardNode = ((LevelRewardNode)(this.GetChildAt(0)));
            this.rewardLabel = ((GTextField)(this.GetChildAt(1)));
        }
    }
}
