/*
 * Registers the three PropUI classes by their URL constants; call it before creating any PropUI
 * object so the casts in CreateInstance hold.
 */
using FairyGUI;

namespace PropUI
{
    public class PropUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(PropMainNode.URL, typeof(PropMainNode));
            UIObjectFactory.SetPackageItemExtension(ActionBarNode.URL, typeof(ActionBarNode));
            UIObjectFactory.SetPackageItemExtension(PropNode.URL, typeof(PropNode));
        }
    }
}
