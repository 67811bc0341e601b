/*
 * Wrapper whose only bound child is a ResourceGetNode at index 0, set once the base class has
 * built the tree.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class ResourceGetMainNode : GComponent
    {
        public ResourceGetNode mainNode;

        public const string URL = "ui://qplaitbvw4matadiwp";

        public static ResourceGetMainNode CreateInstance()
        {
            return (ResourceGetMainNode)UIPackage.CreateObject("CommonUI", "ResourceGetMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The cast throws unless child 0 was created as ResourceGetNode.
            this.mainNode = (ResourceGetNode)this.GetChildAt(0);
        }
    }
}
