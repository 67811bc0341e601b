/*
 * Maps each InterstitialUI item URL to its class, so nested and top-level items come out typed.
 * This must run before InterstitialMainNode or InterstitialNode is created.
 */
namespace InterstitialUI
{
    using FairyGUI;
    
    public class InterstitialUIBinder
    {
        
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(InterstitialNode.URL, typeof(InterstitialNode));
            UIObjectFactory.SetPackageItemExtension(GoldPlateNode.URL, typeof(GoldPlateNode));
            UIObjectFactory.SetPackageItemExtension(MoneyNode.URL, typeof(MoneyNode));
            UIObjectFactory.SetPackageItemExtension(SpeedUpNode.URL, typeof(SpeedUpNode));
            UIObjectFactory.SetPackageItemExtension(InterstitialMainNode.URL, typeof(InterstitialMainNode));
        }
    }
}
