/*
 * Builds the LevelUpUI item LevelRewardNode. On construction it caches a getStatus controller, a
 * background, a progress bar and an icon image.
 */
namespace LevelUpUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class LevelRewardNode : GComponent
    {
        public Controller getStatus;
        public GImage bg;
        public GProgressBar bar;
        public GImage iconNode;
        public const string URL = "ui://i9ryl1xmpvl97";
        
        public static LevelRewardNode CreateInstance()
        {
            return ((LevelRewardNode)(UIPackage.CreateObject("LevelUpUI", "LevelRewardNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller 0 is getStatus. Its pages are defined in the package and switched by
            // callers.
            this.getStatus = this.GetControllerAt(0);
            this.bg = ((GImage)(this.GetChildAt(0)));
            this.bar = ((GProgressBar)(this.GetChildAt(1)));
            this.iconNode = ((GImage)(this.GetChildAt(2)));
        }
    }
}
