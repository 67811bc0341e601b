/*
 * Builds the GuideUI item GuideBlockMaskNode. On construction it caches its first child, a graph,
 * as bg for callers to size or show.
 */
namespace GuideUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GuideBlockMaskNode : GComponent
    {
        public GGraph bg;
        public const string URL = "ui://8zd6mgzzkp1zp";
        
        public static GuideBlockMaskNode CreateInstance()
        {
            return ((GuideBlockMaskNode)(UIPackage.CreateObject("GuideUI", "GuideBlockMaskNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = ((GGraph)(this.GetChildAt(0)));
        }
    }
}
