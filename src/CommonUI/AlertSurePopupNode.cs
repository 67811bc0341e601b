/*
 * Binds a popup component from the CommonUI package to typed fields: a background label, a
 * rich-text content field, a confirm button and a group. CreateInstance builds it by package and
 * item name, then ConstructFromXML picks each child by its index.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class AlertSurePopupNode : GComponent
    {
        public GLabel background;
        public GRichTextField contentLabel;
        public AlertConfirmButton confirmButton;
        public GGroup mainGruop;
        public const string URL = "ui://qplaitbvf4hwtago";

        public static AlertSurePopupNode CreateInstance()
        {
            return (AlertSurePopupNode)UIPackage.CreateObject("CommonUI", "AlertSurePopupNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            // The base call must come first, because the children that GetChildAt reads exist only
            // after it runs.
            base.ConstructFromXML(xml);
            this.background = (GLabel)this.GetChildAt(0);
            this.contentLabel = (GRichTextField)this.GetChildAt(1);
            this.confirmButton = (AlertConfirmButton)this.GetChildAt(2);
            this.mainGruop = (GGroup)this.GetChildAt(3);
        }
    }
}
