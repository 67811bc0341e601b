/*
 * Builds the LevelUpUI item LevelBarNode. It caches a background, a progress bar and four
 * LevelBarRewardNode children. Each of those in turn holds a LevelRewardNode and a label.
 */
namespace LevelUpUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class LevelBarNode : GComponent
    {
        public GImage bg;
        public GProgressBar bgBar;
        public LevelBarRewardNode rewardNode1;
        public LevelBarRewardNode rewardNode2;
        public LevelBarRewardNode rewardNode3;
        public LevelBarRewardNode rewardNode4;
        public const string URL = "ui://i9ryl1xmpvl99";
        
        public static LevelBarNode CreateInstance()
        {
            return ((LevelBarNode)(UIPackage.CreateObject("LevelUpUI", "LevelBarNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = ((GImage)(this.GetChildAt(0)));
            // bgBar is a FairyGUI progress bar, so callers set its value against its max to show
            // progress.
            this.bgBar = ((GProgressBar)(this.GetChildAt(1)));
            // The four reward nodes are fixed children 2 to 5, in order. Each cast needs
            // LevelBarRewardNode registered by LevelUpUIBinder first.
            this.rewardNode1 = ((LevelBarRewardNode)(this.GetChildAt(2)));
            this.rewardNode2 = ((LevelBarRewardNode)(this.GetChildAt(3)));
            this.rewardNode3 = ((LevelBarRewardNode)(this.GetChildAt(4)));
            this.rewardNode4 = ((LevelBarRewardNode)(this.GetChildAt(5)));
        }
    }
}
