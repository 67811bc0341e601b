/*
 * Component holding a background image and one text field, bound by child index 0 and 1 after the
 * base class has built the children.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventComingSoonBtnNode : GComponent
    {
        public GImage bg;
        public GTextField label1;

        public const string URL = "ui://qplaitbvjzdjtadiwx";

        public static EventComingSoonBtnNode CreateInstance()
        {
            return (EventComingSoonBtnNode)UIPackage.CreateObject("CommonUI", "EventComingSoonBtnNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage)this.GetChildAt(0);
            // A child of another type at index 1 would make this cast throw InvalidCastException.
            this.label1 = (GTextField)this.GetChildAt(1);
        }
    }
}
