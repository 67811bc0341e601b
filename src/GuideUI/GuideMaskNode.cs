/*
 * Builds the GuideUI item GuideMaskNode. Only one of its children, a graph, is cached as window.
 */
namespace GuideUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GuideMaskNode : GComponent
    {
        public GGraph window;
        public const string URL = "ui://8zd6mgzzqu4x1";
        
        public static GuideMaskNode CreateInstance()
        {
            return ((GuideMaskNode)(UIPackage.CreateObject("GuideUI", "GuideMaskNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Only child 4 gets a field. Children 0 to 3 are reachable only through the
            // component's own child list.
            this.window = ((GGraph)(this.GetChildAt(4)));
        }
    }
}
