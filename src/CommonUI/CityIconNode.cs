/*
 * Wraps a label item from the CommonUI package, exposing its first controller, a loader and an
 * image as typed fields once the base construction has built them.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class CityIconNode : GLabel
    {
        public Controller status;
        public GLoader iconBg;
        public GImage getIcon;

        public const string URL = "ui://qplaitbvozg7tahf";

        public static CityIconNode CreateInstance()
        {
            return (CityIconNode)UIPackage.CreateObject("CommonUI", "CityIconNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.iconBg = (GLoader)this.GetChildAt(0);
            // The index jumps from 0 to 2, so child 1 gets no field and is reached only through
            // the base class.
            this.getIcon = (GImage)this.GetChildAt(2);
        }
    }
}
