/*
 * Builds the GuideUI item GuideTouchNode as a FairyGUI button. After the button's own setup it
 * caches the graph at child index 4 as window.
 */
namespace GuideUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GuideTouchNode : GButton
    {
        public GGraph window;
        public const string URL = "ui://8zd6mgzzqu4x6";
        
        public static GuideTouchNode CreateInstance()
        {
            return ((GuideTouchNode)(UIPackage.CreateObject("GuideUI", "GuideTouchNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            // The GButton base setup runs first and reads its own parts from the XML. The graph
            // lookup only happens after that.
            base.ConstructFromXML(xml);
            this.window = ((GGraph)(this.GetChildAt(4)));
        }
    }
}
