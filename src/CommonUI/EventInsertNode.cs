/*
 * Inner body of the insert-event popup, binding seven children in index order 0 through 6. These
 * are an image and a graph as backgrounds, a title, description and tap text, an icon loader and a
 * list.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventInsertNode : GComponent
    {
        public GImage bg1;
        public GGraph bg2;
        public GTextField titleLabel;
        public GTextField descLabel;
        public GLoader icon;
        public GTextField tapLabel;
        public GList list;

        public const string URL = "ui://qplaitbvozg7taho";

        public static EventInsertNode CreateInstance()
        {
            return (EventInsertNode)UIPackage.CreateObject("CommonUI", "EventInsertNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            // The base call must run first; before it the component has no children for GetChildAt
            // to return.
            base.ConstructFromXML(xml);

            this.bg1 = (GImage)this.GetChildAt(0);
            // bg2 is a GGraph, not an image, so casting it as GImage would throw.
            this.bg2 = (GGraph)this.GetChildAt(1);
            this.titleLabel = (GTextField)this.GetChildAt(2);
            this.descLabel = (GTextField)this.GetChildAt(3);
            this.icon = (GLoader)this.GetChildAt(4);
            this.tapLabel = (GTextField)this.GetChildAt(5);
            this.list = (GList)this.GetChildAt(6);
        }
    }
}
