/*
 * Builds the GuideUI item GesturesEffectNode. On construction it caches one controller, an icon
 * image and one transition. GesturesMainNode holds one of these as its effectNode.
 */
namespace GuideUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GesturesEffectNode : GComponent
    {
        public Controller aniStatus;
        public GImage icon;
        public Transition ani;
        public const string URL = "ui://8zd6mgzzc30cs";
        
        public static GesturesEffectNode CreateInstance()
        {
            return ((GesturesEffectNode)(UIPackage.CreateObject("GuideUI", "GesturesEffectNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.aniStatus = this.GetControllerAt(0);
            this.icon = ((GImage)(this.GetChildAt(0)));
            // Transition 0 is only stored here. Playing ani, and switching aniStatus, is done by
            // callers.
            this.ani = this.GetTransitionAt(0);
        }
    }
}
