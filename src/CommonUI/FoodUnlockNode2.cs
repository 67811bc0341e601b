/*
 * Same child layout as FoodUnlockNode, an icon loader, a level background image and a level text
 * at indices 0 through 2, but created from its own package item.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class FoodUnlockNode2 : GComponent
    {
        public GLoader icon;
        public GImage levelBg;
        public GTextField levelLabel;

        public const string URL = "ui://qplaitbvmuf3tadiwb";

        public static FoodUnlockNode2 CreateInstance()
        {
            // The cast succeeds only if the item named FoodUnlockNode2 is created as this class.
            return (FoodUnlockNode2)UIPackage.CreateObject("CommonUI", "FoodUnlockNode2");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.icon = (GLoader)this.GetChildAt(0);
            this.levelBg = (GImage)this.GetChildAt(1);
            this.levelLabel = (GTextField)this.GetChildAt(2);
        }
    }
}
