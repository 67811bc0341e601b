/*
 * Progress-bar wrapper for the "AttributeBarBgNode" item; once built, it exposes its first child
 * as the bg image.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace AdUpgradeFoodUI
{
    public class AttributeBarBgNode : GProgressBar
    {
        public GImage bg;

        public const string URL = "ui://6ea54po9l5xza";

        public static AttributeBarBgNode CreateInstance()
        {
            return (AttributeBarBgNode)UIPackage.CreateObject("AdUpgradeFoodUI", "AttributeBarBgNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
        }
    }
}
