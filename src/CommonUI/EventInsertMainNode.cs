/*
 * Outer shell for the insert-event popup: a full-screen close button, the inner EventInsertNode
 * and a close button. All three are bound by child index after the base class constructs the tree.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventInsertMainNode : GComponent
    {
        public GButton fullScreenCloseButton;
        public EventInsertNode mainNode;
        public GButton closeButton;

        public const string URL = "ui://qplaitbvozg7tahl";

        public static EventInsertMainNode CreateInstance()
        {
            return (EventInsertMainNode)UIPackage.CreateObject("CommonUI", "EventInsertMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.fullScreenCloseButton = (GButton)this.GetChildAt(0);
            // This cast needs the child at index 1 to have been created as EventInsertNode; any
            // other type throws here.
            this.mainNode = (EventInsertNode)this.GetChildAt(1);
            this.closeButton = (GButton)this.GetChildAt(2);
        }
    }
}
