/*
 * Registers every custom class of the AdUpgradeFoodUI package with FairyGUI's object factory, so
 * items created from their URLs come back as these typed wrappers.
 */
using FairyGUI;

namespace AdUpgradeFoodUI
{
    public class AdUpgradeFoodUIBinder
    {
        /// <summary>
        /// Must run before any of these items is created, or their CreateInstance casts fail.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(AttributeNode.URL, typeof(AttributeNode));
            UIObjectFactory.SetPackageItemExtension(AttributeBarBgNode.URL, typeof(AttributeBarBgNode));
            UIObjectFactory.SetPackageItemExtension(AdUpgradeFoodMainNode.URL, typeof(AdUpgradeFoodMainNode));
            UIObjectFactory.SetPackageItemExtension(FoodLevelNode2.URL, typeof(FoodLevelNode2));
            UIObjectFactory.SetPackageItemExtension(FoodLevelNode.URL, typeof(FoodLevelNode));
        }
    }
}
