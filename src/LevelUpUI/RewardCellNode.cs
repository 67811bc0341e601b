/*
 * Builds the LevelUpUI item RewardCellNode. On construction it caches two controllers, a plain
 * normalNode component, an embedded LevelRewardCellNode and one transition.
 */
namespace LevelUpUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class RewardCellNode : GComponent
    {
        public Controller status;
        public Controller aniStatus;
        public GComponent normalNode;
        public LevelRewardCellNode resourceNode;
        public Transition ani;
        public const string URL = "ui://i9ryl1xml87ef";
        
        public static RewardCellNode CreateInstance()
        {
            return ((RewardCellNode)(UIPackage.CreateObject("LevelUpUI", "RewardCellNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // status and aniStatus are controllers 0 and 1 in package order.
            this.status = this.GetControllerAt(0);
            this.aniStatus = this.GetControllerAt(1);
            this.normalNode = ((GComponent)(this.GetChildAt(0)));
            // This cast needs LevelRewardCellNode registered by LevelUpUIBinder before this item
            // is created.
            this.resourceNode = ((LevelRewardCellNode)(this.GetChildAt(1)));
            this.ani = this.GetTransitionAt(0);
        }
    }
}
