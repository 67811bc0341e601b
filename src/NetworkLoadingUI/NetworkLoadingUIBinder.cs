/*
 * Maps the NetworkLoadingUI item URL to NetworkLoadingNode before creation.
 */
namespace NetworkLoadingUI
{
    using FairyGUI;
    
    public class NetworkLoadingUIBinder
    {
        
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://q0j8thlf9s0s1", typeof(NetworkLoadingNode));
        }
    }
}
