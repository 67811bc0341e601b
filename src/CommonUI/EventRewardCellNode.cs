/*
 * Reward cell binding its first controller, a background image, a count text and an icon loader by
 * index after the base class builds them.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventRewardCellNode : GComponent
    {
        public Controller iconStatus;
        public GImage bg;
        public GTextField countLabel;
        public GLoader iconNode;

        public const string URL = "ui://qplaitbvozg7e";

        public static EventRewardCellNode CreateInstance()
        {
            return (EventRewardCellNode)UIPackage.CreateObject("CommonUI", "EventRewardCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Callers can switch the icon's look through this controller; it is looked up among
            // controllers, apart from children.
            this.iconStatus = this.GetControllerAt(0);
            this.bg = (GImage)this.GetChildAt(0);
            this.countLabel = (GTextField)this.GetChildAt(1);
            this.iconNode = (GLoader)this.GetChildAt(2);
        }
    }
}
