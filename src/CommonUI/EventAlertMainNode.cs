/*
 * Holds the outer shell of an event alert: a full-screen close button, the inner EventAlertNode, a
 * CityIconNode and a close button. Each is bound by child index after the base class builds the
 * tree, and the first transition is bound as well.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventAlertMainNode : GComponent
    {
        public GButton fullScreenCloseButton;
        public EventAlertNode mainNode;
        public CityIconNode cityIconNode;
        public GButton closeButton;
        public Transition showInAni;
        public const string URL = "ui://qplaitbvozg7tahe";

        public static EventAlertMainNode CreateInstance()
        {
            return (EventAlertMainNode)UIPackage.CreateObject("CommonUI", "EventAlertMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.fullScreenCloseButton = (GButton)this.GetChildAt(0);
            // This cast and the one below succeed only if the package created these children as
            // those classes; otherwise the casts throw InvalidCastException.
            this.mainNode = (EventAlertNode)this.GetChildAt(1);
            this.cityIconNode = (CityIconNode)this.GetChildAt(2);
            this.closeButton = (GButton)this.GetChildAt(3);
            // Transitions are counted in a list separate from children, so index 0 here is not
            // child 0.
            this.showInAni = this.GetTransitionAt(0);
        }
    }
}
