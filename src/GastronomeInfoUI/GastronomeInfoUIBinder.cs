/*
 * Maps the GastronomeInfoUI main and inner node URLs to their classes, so FairyGUI creates typed
 * instances. This has to run before CreateInstance on either class.
 */
namespace GastronomeInfoUI
{
    using FairyGUI;
    
    public class GastronomeInfoUIBinder
    {
        
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(GastronomeMainNode.URL, typeof(GastronomeMainNode));
            UIObjectFactory.SetPackageItemExtension(GastronomeNode.URL, typeof(GastronomeNode));
        }
    }
}
