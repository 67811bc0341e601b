/*
 * Builds the LevelUpUI item LevelTitleNode. On construction it caches a background image and the
 * userLevelLabel text field.
 */
namespace LevelUpUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class LevelTitleNode : GComponent
    {
        public GImage levelBg;
        public GTextField userLevelLabel;
        public const string URL = "ui://i9ryl1xml87ee";
        
        public static LevelTitleNode CreateInstance()
        {
            return ((LevelTitleNode)(UIPackage.CreateObject("LevelUpUI", "LevelTitleNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.levelBg = ((GImage)(this.GetChildAt(0)));
            // The label is at index 1, so it is drawn above the background at index 0.
            this.userLevelLabel = ((GTextField)(this.GetChildAt(1)));
        }
    }
}
