/*
 * Button-like component whose first controller, background loader and text field are bound by
 * index after the base class builds them, so callers can switch its state and set its text.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventButton : GComponent
    {
        public Controller status;
        public GLoader bg;
        public GTextField titleLabel1;

        public const string URL = "ui://qplaitbvozg7tahi";

        public static EventButton CreateInstance()
        {
            return (EventButton)UIPackage.CreateObject("CommonUI", "EventButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The controller is read by its index among controllers, not among children.
            this.status = this.GetControllerAt(0);
            this.bg = (GLoader)this.GetChildAt(0);
            this.titleLabel1 = (GTextField)this.GetChildAt(1);
        }
    }
}
