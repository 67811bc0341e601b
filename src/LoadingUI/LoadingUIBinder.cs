/*
 * Maps the LoadingUI item URL to LoadingNode before creation.
 */
namespace LoadingUI
{
    using FairyGUI;
    
    public class LoadingUIBinder
    {
        
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://qzw832sig7oo0", typeof(LoadingNode));
        }
    }
}
