/*
 * Component wrapper for the "FoodLevelNode2" item; same child layout as FoodLevelNode (image at 0,
 * text at 1) but registered under its own URL.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace AdUpgradeFoodUI
{
    public class FoodLevelNode2 : GComponent
    {
        public GImage levelBg;
        public GTextField levelLabel;

        public const string URL = "ui://6ea54po9txbt3";

        public static FoodLevelNode2 CreateInstance()
        {
            return (FoodLevelNode2)UIPackage.CreateObject("AdUpgradeFoodUI", "FoodLevelNode2");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            levelBg = (GImage)GetChildAt(0);
            levelLabel = (GTextField)GetChildAt(1);
        }
    }
}
