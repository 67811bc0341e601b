/*
 * Builds the GuideUI item NPCTextNode. On construction it caches a background image and two text
 * fields, npcLabel and tipsLabel, for callers to fill in.
 */
namespace GuideUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class NPCTextNode : GComponent
    {
        public GImage bg;
        public GTextField npcLabel;
        public GTextField tipsLabel;
        public const string URL = "ui://8zd6mgzzxe2qx";
        
        public static NPCTextNode CreateInstance()
        {
            return ((NPCTextNode)(UIPackage.CreateObject("GuideUI", "NPCTextNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = ((GImage)(this.GetChildAt(0)));
            // Indices 1 and 2 are both text fields, so swapping them in the package would not
            // throw but would put text into the wrong label.
            this.npcLabel = ((GTextField)(this.GetChildAt(1)));
            this.tipsLabel = ((GTextField)(this.GetChildAt(2)));
        }
    }
}
