/*
 * Builds the GuideUI item GuideBgMaskNode and caches its two graphs, bg at index 0 and window at
 * index 1. Callers reach them through these fields.
 */
namespace GuideUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GuideBgMaskNode : GComponent
    {
        public GGraph bg;
        public GGraph window;
        public const string URL = "ui://8zd6mgzzkp1zq";
        
        public static GuideBgMaskNode CreateInstance()
        {
            return ((GuideBgMaskNode)(UIPackage.CreateObject("GuideUI", "GuideBgMaskNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Both lookups assume the package keeps these two graphs as its first two children.
            this.bg = ((GGraph)(this.GetChildAt(0)));
            this.window = ((GGraph)(this.GetChildAt(1)));
        }
    }
}
