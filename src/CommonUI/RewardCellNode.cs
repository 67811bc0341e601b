/*
 * Reward cell with the same layout as EventRewardCellNode: an icon controller, a background image,
 * a count text and an icon loader. It is created from its own package item.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class RewardCellNode : GComponent
    {
        public Controller iconStatus;
        public GImage bg;
        public GTextField countLabel;
        public GLoader iconNode;

        public const string URL = "ui://qplaitbvpeuve";

        public static RewardCellNode CreateInstance()
        {
            return (RewardCellNode)UIPackage.CreateObject("CommonUI", "RewardCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The controller is counted separately from the children bound below.
            this.iconStatus = this.GetControllerAt(0);
            this.bg = (GImage)this.GetChildAt(0);
            this.countLabel = (GTextField)this.GetChildAt(1);
            this.iconNode = (GLoader)this.GetChildAt(2);
        }
    }
}
