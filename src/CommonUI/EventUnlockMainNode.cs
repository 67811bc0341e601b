/*
 * Outer shell for the event unlock popup: a full-screen close button, the inner EventUnlockNode, a
 * close button and an icon label, bound by child index. It also binds its first transition.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventUnlockMainNode : GComponent
    {
        public GButton fullScreenCloseButton;
        public EventUnlockNode mainNode;
        public GButton closeButton;
        public GLabel iconNode;
        public Transition showInAni;

        public const string URL = "ui://qplaitbvk9rvtadiwh";

        public static EventUnlockMainNode CreateInstance()
        {
            return (EventUnlockMainNode)UIPackage.CreateObject("CommonUI", "EventUnlockMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.fullScreenCloseButton = (GButton)this.GetChildAt(0);
            this.mainNode = (EventUnlockNode)this.GetChildAt(1);
            this.closeButton = (GButton)this.GetChildAt(2);
            // iconNode is cast to GLabel, so child 3 must be a label or a subclass of it.
            this.iconNode = (GLabel)this.GetChildAt(3);
            // The transition index counts only transitions, not children.
            this.showInAni = this.GetTransitionAt(0);
        }
    }
}
