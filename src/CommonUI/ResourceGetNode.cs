/*
 * Resource reward panel binding six children by index 0 through 5. These are two background
 * images, a reward title, a reward list, a title text and a get button.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class ResourceGetNode : GComponent
    {
        public GImage bg1;
        public GImage bg2;
        public GTextField rewardTitle;
        public GList rewardList;
        public GTextField titleLabel;
        public GButton getBtn;

        public const string URL = "ui://qplaitbvpeuvtadiwv";

        public static ResourceGetNode CreateInstance()
        {
            return (ResourceGetNode)UIPackage.CreateObject("CommonUI", "ResourceGetNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            // The base call must come first; the children it creates are what GetChildAt returns
            // below.
            base.ConstructFromXML(xml);

            this.bg1 = (GImage)this.GetChildAt(0);
            this.bg2 = (GImage)this.GetChildAt(1);
            this.rewardTitle = (GTextField)this.GetChildAt(2);
            // rewardList sits between the two text fields, so the field order matches child order,
            // not grouping by type.
            this.rewardList = (GList)this.GetChildAt(3);
            this.titleLabel = (GTextField)this.GetChildAt(4);
            this.getBtn = (GButton)this.GetChildAt(5);
        }
    }
}
