/*
 * Builds the GuideUI item GesturesMainNode. On construction it caches a controller, an embedded
 * GesturesEffectNode, an icon and a transition for callers to drive.
 */
namespace GuideUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GesturesMainNode : GComponent
    {
        public Controller aniStatus;
        public GesturesEffectNode effectNode;
        public GImage gestureIcon;
        public Transition ani;
        public const string URL = "ui://8zd6mgzzqu4x4";
        
        public static GesturesMainNode CreateInstance()
        {
            return ((GesturesMainNode)(UIPackage.CreateObject("GuideUI", "GesturesMainNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.aniStatus = this.GetControllerAt(0);
            // Index 0 is left unbound, so field binding starts at child 1. This cast needs
            // GesturesEffectNode registered by GuideUIBinder first.
            this.effectNode = ((GesturesEffectNode)(this.GetChildAt(1)));
            this.gestureIcon = ((GImage)(this.GetChildAt(2)));
            this.ani = this.GetTransitionAt(0);
        }
    }
}
