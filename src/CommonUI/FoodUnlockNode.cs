/*
 * Small food unlock badge: an icon loader, a level background image and a level text field, bound
 * by child index 0 through 2 after the base construction.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class FoodUnlockNode : GComponent
    {
        public GLoader icon;
        public GImage levelBg;
        public GTextField levelLabel;

        public const string URL = "ui://qplaitbvr1cetadiw8";

        public static FoodUnlockNode CreateInstance()
        {
            return (FoodUnlockNode)UIPackage.CreateObject("CommonUI", "FoodUnlockNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Reordering these children in the package makes the casts throw InvalidCastException.
            this.icon = (GLoader)this.GetChildAt(0);
            this.levelBg = (GImage)this.GetChildAt(1);
            this.levelLabel = (GTextField)this.GetChildAt(2);
        }
    }
}
