/*
 * Component wrapper for the "FoodLevelNode" item; after building, it binds its background image
 * and level text by child order (0 then 1).
 */
using FairyGUI;
using FairyGUI.Utils;

namespace AdUpgradeFoodUI
{
    public class FoodLevelNode : GComponent
    {
        public GImage levelBg;
        public GTextField levelLabel;

        public const string URL = "ui://6ea54po9txbt8";

        public static FoodLevelNode CreateInstance()
        {
            return (FoodLevelNode)UIPackage.CreateObject("AdUpgradeFoodUI", "FoodLevelNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            levelBg = (GImage)GetChildAt(0);
            levelLabel = (GTextField)GetChildAt(1);
        }
    }
}
