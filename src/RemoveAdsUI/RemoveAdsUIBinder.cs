/*
 * Links the three RemoveAdsUI item URLs to their classes; until this runs, CreateInstance calls in
 * this package fail their casts.
 */
using FairyGUI;

namespace RemoveAdsUI
{
    public class RemoveAdsUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(RemoveAdsMainNode.URL, typeof(RemoveAdsMainNode));
            UIObjectFactory.SetPackageItemExtension(BuyBtn.URL, typeof(BuyBtn));
            UIObjectFactory.SetPackageItemExtension(RemoveAdsNode.URL, typeof(RemoveAdsNode));
        }
    }
}
