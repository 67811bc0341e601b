/*
 * Inner body of the event unlock popup, binding a background component and three text fields
 * (title, unlock and tips) by child index 0 through 3.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventUnlockNode : GComponent
    {
        public GComponent bgNode;
        public GTextField titleLabel;
        public GTextField unlockLabel;
        public GTextField tipsLabel;

        public const string URL = "ui://qplaitbvk9rvtadiwk";

        public static EventUnlockNode CreateInstance()
        {
            return (EventUnlockNode)UIPackage.CreateObject("CommonUI", "EventUnlockNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            // GetChildAt only has children to return once this base call has run.
            base.ConstructFromXML(xml);

            this.bgNode = (GComponent)this.GetChildAt(0);
            this.titleLabel = (GTextField)this.GetChildAt(1);
            this.unlockLabel = (GTextField)this.GetChildAt(2);
            this.tipsLabel = (GTextField)this.GetChildAt(3);
        }
    }
}
