/*
 * Cell with the same layout as EventChefCellNode, a background image at child 0 and an icon loader
 * at child 1, but built from its own item in the package.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventLockChefCellNode : GComponent
    {
        public GImage bg;
        public GLoader icon;

        public const string URL = "ui://qplaitbvp162tadiwz";

        public static EventLockChefCellNode CreateInstance()
        {
            return (EventLockChefCellNode)UIPackage.CreateObject("CommonUI", "EventLockChefCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage)this.GetChildAt(0);
            // Both casts throw InvalidCastException if the children's types or order change in the
            // package.
            this.icon = (GLoader)this.GetChildAt(1);
        }
    }
}
