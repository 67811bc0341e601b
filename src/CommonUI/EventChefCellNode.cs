/*
 * Cell with a background image at child 0 and an icon loader at child 1, bound by index once the
 * base construction has created both.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventChefCellNode : GComponent
    {
        public GImage bg;
        public GLoader icon;

        public const string URL = "ui://qplaitbvozg7tahh";

        public static EventChefCellNode CreateInstance()
        {
            return (EventChefCellNode)UIPackage.CreateObject("CommonUI", "EventChefCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage)this.GetChildAt(0);
            // Swapping the two children in the package makes these casts throw
            // InvalidCastException.
            this.icon = (GLoader)this.GetChildAt(1);
        }
    }
}
