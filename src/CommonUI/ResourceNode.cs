/*
 * Resource display label binding two controllers, a title text and an add button after the base
 * label construction.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class ResourceNode : GLabel
    {
        public Controller modelStatus;
        public Controller addStatus;
        public GTextField titleLabel;
        public GButton addBtn;

        public const string URL = "ui://qplaitbvl6xwtadivl";

        public static ResourceNode CreateInstance()
        {
            return (ResourceNode)UIPackage.CreateObject("CommonUI", "ResourceNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.modelStatus = this.GetControllerAt(0);
            this.addStatus = this.GetControllerAt(1);
            // Child 0 gets no field; the title text starts at index 1.
            this.titleLabel = (GTextField)this.GetChildAt(1);
            // addBtn must be a GButton or a subclass, or this cast throws.
            this.addBtn = (GButton)this.GetChildAt(2);
        }
    }
}
