/*
 * Reward tile binding two controllers, one for the icon and one for a corner mark. It also binds
 * an icon loader, a title, a mark background image and a count text, all by index after the base
 * class builds them.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GastronomeRewardNode : GComponent
    {
        public Controller iconStatus;
        public Controller CornerStatus;
        public GLoader icon;
        public GTextField title;
        public GImage markBg;
        public GTextField countLabel;

        public const string URL = "ui://qplaitbvtxbttah6";

        public static GastronomeRewardNode CreateInstance()
        {
            return (GastronomeRewardNode)UIPackage.CreateObject("CommonUI", "GastronomeRewardNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers are numbered in their own list, so indices 0 and 1 here are unrelated to
            // the child indices below.
            this.iconStatus = this.GetControllerAt(0);
            this.CornerStatus = this.GetControllerAt(1);
            this.icon = (GLoader)this.GetChildAt(0);
            this.title = (GTextField)this.GetChildAt(1);
            this.markBg = (GImage)this.GetChildAt(2);
            this.countLabel = (GTextField)this.GetChildAt(3);
        }
    }
}
