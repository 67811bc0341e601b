/*
 * Label wrapper for the "AttributeNode" item, which holds a progress bar and a group, bound by
 * child index after the base label is built.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace AdUpgradeFoodUI
{
    public class AttributeNode : GLabel
    {
        public AttributeBarBgNode bar;
        public GGroup popularityGroup;

        public const string URL = "ui://6ea54po9l5xz8";

        public static AttributeNode CreateInstance()
        {
            return (AttributeNode)UIPackage.CreateObject("AdUpgradeFoodUI", "AttributeNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 is not bound here, so the bar is the second child and the group the third.
            bar = (AttributeBarBgNode)GetChildAt(1);
            popularityGroup = (GGroup)GetChildAt(2);
        }
    }
}
