/*
 * Title label for popups, binding its first controller and the loader at child 0 after the base
 * label has been constructed.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class PopupTitleNode : GLabel
    {
        public Controller colorStatus;
        public GLoader titleBg;

        public const string URL = "ui://qplaitbvrj3jtagu";

        public static PopupTitleNode CreateInstance()
        {
            return (PopupTitleNode)UIPackage.CreateObject("CommonUI", "PopupTitleNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Callers can switch the title's color state through this controller.
            this.colorStatus = this.GetControllerAt(0);
            this.titleBg = (GLoader)this.GetChildAt(0);
        }
    }
}
