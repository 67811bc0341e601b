/*
 * Maps two FacebookUI package URLs to FacebookMainNode and FacebookNode, so FairyGUI instantiates
 * those classes for the items. This has to run before either item is created.
 */
namespace FacebookUI
{
    using FairyGUI;
    
    public class FacebookUIBinder
    {
        
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://03iy8gtlzgq00", typeof(FacebookMainNode));
            UIObjectFactory.SetPackageItemExtension(FacebookNode.URL, typeof(FacebookNode));
        }
    }
}
