/*
 * Inner body of an event alert, binding one controller and nine children (indices 0 through 8).
 * These are a background, title, description and reward texts, a reward list, an ok button, an
 * unlock node, a guide graph and a coming-soon node. Callers fill these fields to show an event.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventAlertNode : GComponent
    {
        public Controller okStatus;
        public GComponent bgNode;
        public GTextField titleLabel;
        public EventButton okButton;
        public GTextField descLabel;
        public GTextField rewardLabel;
        public GList rewardList;
        public EventUnlockBtnNode unlockNode;
        public GGraph guideNode;
        public EventComingSoonBtnNode comingsoonBtn;

        public const string URL = "ui://qplaitbvozg7tahj";

        public static EventAlertNode CreateInstance()
        {
            return (EventAlertNode)UIPackage.CreateObject("CommonUI", "EventAlertNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            // Controllers and children exist only after the base call, so every lookup below
            // depends on this order.
            base.ConstructFromXML(xml);

            // Controller index 0 is counted apart from children; the first controller defined on
            // the component is used.
            this.okStatus = this.GetControllerAt(0);
            this.bgNode = (GComponent)this.GetChildAt(0);
            this.titleLabel = (GTextField)this.GetChildAt(1);
            // The casts to EventButton, EventUnlockBtnNode and EventComingSoonBtnNode throw
            // InvalidCastException if the child at that index is of another class.
            this.okButton = (EventButton)this.GetChildAt(2);
            this.descLabel = (GTextField)this.GetChildAt(3);
            this.rewardLabel = (GTextField)this.GetChildAt(4);
            this.rewardList = (GList)this.GetChildAt(5);
            this.unlockNode = (EventUnlockBtnNode)this.GetChildAt(6);
            this.guideNode = (GGraph)this.GetChildAt(7);
            this.comingsoonBtn = (EventComingSoonBtnNode)this.GetChildAt(8);
        }
    }
}
