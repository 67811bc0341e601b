/*
 * Builds the GuideUI item GuideCircleMaskNode and caches its two graphs, bg and window. Their
 * order matches GuideBgMaskNode's, but this is a separate package item.
 */
namespace GuideUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GuideCircleMaskNode : GComponent
    {
        public GGraph bg;
        public GGraph window;
        public const string URL = "ui://8zd6mgzze8olo";
        
        public static GuideCircleMaskNode CreateInstance()
        {
            return ((GuideCircleMaskNode)(UIPackage.CreateObject("GuideUI", "GuideCircleMaskNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Indices 0 and 1 must stay graphs in the package, or these casts throw.
            this.bg = ((GGraph)(this.GetChildAt(0)));
            this.window = ((GGraph)(this.GetChildAt(1)));
        }
    }
}
