/*
 * Builds the GastronomeMainNode package item as a typed component. On construction it caches its
 * five children and its first transition: two buttons for closing, an embedded GastronomeNode, an
 * icon button and a graph.
 */
namespace GastronomeInfoUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GastronomeMainNode : GComponent
    {
        public GButton fullScreenCloseButton;
        public GastronomeNode mainNode;
        public GButton iconNode;
        public GButton closeButton;
        public GGraph closeGuideNode;
        public Transition showInAni;
        public const string URL = "ui://53tvk1qql6xw1";
        
        public static GastronomeMainNode CreateInstance()
        {
            return ((GastronomeMainNode)(UIPackage.CreateObject("GastronomeInfoUI", "GastronomeMainNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.fullScreenCloseButton = ((GButton)(this.GetChildAt(0)));
            // Child 1 is cast to GastronomeNode, so that item must already be mapped through
            // GastronomeInfoUIBinder. Otherwise it is built as a plain component and this cast
            // throws.
            this.mainNode = ((GastronomeNode)(this.GetChildAt(1)));
            this.iconNode = ((GButton)(this.GetChildAt(2)));
            this.closeButton = ((GButton)(this.GetChildAt(3)));
            this.closeGuideNode = ((GGraph)(this.GetChildAt(4)));
            // Transition 0 is only stored here and never played. Starting showInAni is left to the
            // caller.
            this.showInAni = this.GetTransitionAt(0);
        }
    }
}
