/*
 * Builds the LevelUpUI item LevelRewardCellNode. On construction it caches its iconStatus
 * controller, a background, a countLabel and a GLoader. RewardCellNode embeds one of these as its
 * resourceNode.
 */
namespace LevelUpUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class LevelRewardCellNode : GComponent
    {
        public Controller iconStatus;
        public GImage bg;
        public GTextField countLabel;
        public GLoader iconNode;
        public const string URL = "ui://i9ryl1xmtqbud";
        
        public static LevelRewardCellNode CreateInstance()
        {
            return ((LevelRewardCellNode)(UIPackage.CreateObject("LevelUpUI", "LevelRewardCellNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.iconStatus = this.GetControllerAt(0);
            this.bg = ((GImage)(this.GetChildAt(0)));
            this.countLabel = ((GTextField)(this.GetChildAt(1)));
            // iconNode is a GLoader, so callers can set its url to load any icon at run time
            // instead of a fixed image.
            this.iconNode = ((GLoader)(this.GetChildAt(2)));
        }
    }
}
