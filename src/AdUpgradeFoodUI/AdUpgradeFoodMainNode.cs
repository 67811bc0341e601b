/*
 * Typed wrapper for the "AdUpgradeFoodMainNode" item of the AdUpgradeFoodUI package.
 * CreateInstance asks the FairyGUI package to build the item. The cast to this class only succeeds
 * once AdUpgradeFoodUIBinder.BindAll has registered URL as an extension. When FairyGUI builds the
 * component, ConstructFromXML copies the item's controller and its sixteen children into the
 * public fields by position.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace AdUpgradeFoodUI
{
    public class AdUpgradeFoodMainNode : GComponent
    {
        public Controller status;
        public GGraph bg;
        public GButton closeButton;
        public GLabel titleNode;
        public GGraph foodEffectGraph;
        public GLoader upgradeFoodIcon;
        public GTextField upgradeFoodNameLabel;
        public FoodLevelNode upgradeFoodLevelNode;
        public GImage upgradeArrorIcon;
        public GTextField foodNameLabel;
        public GLoader foodIcon;
        public FoodLevelNode2 foodLevelNode;
        public GButton adBtn;
        public GButton gemBtn;
        public GTextField tapLabel;
        public AttributeNode popularityNode;
        public AttributeNode priceNode;

        /// <summary>
        /// Package item address that the binder maps to this class, so the factory builds an
        /// AdUpgradeFoodMainNode instead of a plain GComponent.
        /// </summary>
        public const string URL = "ui://6ea54po9txbt2";

        public static AdUpgradeFoodMainNode CreateInstance()
        {
            return (AdUpgradeFoodMainNode)UIPackage.CreateObject("AdUpgradeFoodUI", "AdUpgradeFoodMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Each field is read by child index, so the fields depend on the child order in the
            // editor layout. If children are reordered or inserted, a cast such as
            // (GButton)GetChildAt(1) throws InvalidCastException or binds the wrong child.
            status = GetControllerAt(0);
            bg = (GGraph)GetChildAt(0);
            closeButton = (GButton)GetChildAt(1);
            titleNode = (GLabel)GetChildAt(2);
            foodEffectGraph = (GGraph)GetChildAt(3);
            upgradeFoodIcon = (GLoader)GetChildAt(4);
            upgradeFoodNameLabel = (GTextField)GetChildAt(5);
            upgradeFoodLevelNode = (FoodLevelNode)GetChildAt(6);
            upgradeArrorIcon = (GImage)GetChildAt(7);
            foodNameLabel = (GTextField)GetChildAt(8);
            foodIcon = (GLoader)GetChildAt(9);
            foodLevelNode = (FoodLevelNode2)GetChildAt(10);
            adBtn = (GButton)GetChildAt(11);
            gemBtn = (GButton)GetChildAt(12);
            tapLabel = (GTextField)GetChildAt(13);
            popularityNode = (AttributeNode)GetChildAt(14);
            priceNode = (AttributeNode)GetChildAt(15);
        }
    }
}
