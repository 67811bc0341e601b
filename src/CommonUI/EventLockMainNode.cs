/*
 * Outer shell for the event lock popup: a full-screen close button, the inner EventLockNode and a
 * close button. Each is bound by child index once the base class has built the children.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventLockMainNode : GComponent
    {
        public GButton fullScreenCloseButton;
        public EventLockNode mainNode;
        public GButton closeButton;

        public const string URL = "ui://qplaitbvr1cetadiwa";

        public static EventLockMainNode CreateInstance()
        {
            return (EventLockMainNode)UIPackage.CreateObject("CommonUI", "EventLockMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.fullScreenCloseButton = (GButton)this.GetChildAt(0);
            // The cast succeeds only if child 1 was created as EventLockNode.
            this.mainNode = (EventLockNode)this.GetChildAt(1);
            this.closeButton = (GButton)this.GetChildAt(2);
        }
    }
}
