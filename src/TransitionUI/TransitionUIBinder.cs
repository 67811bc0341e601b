/*
 * Maps TransitionNode's package URL to its class in FairyGUI's object factory.
 */
using FairyGUI;

namespace TransitionUI
{
    public class TransitionUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(TransitionNode.URL, typeof(TransitionNode));
        }
    }
}
