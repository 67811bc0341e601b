/*
 * Registers the MergeFoodUI item classes with UIObjectFactory. It must run first so that
 * FoodAttributeNode's embedded bar and the main node come out typed.
 */
namespace MergeFoodUI
{
    using FairyGUI;
    
    public class MergeFoodUIBinder
    {
        
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(FoodAttributeNode.URL, typeof(FoodAttributeNode));
            UIObjectFactory.SetPackageItemExtension(FoodLevelNode.URL, typeof(FoodLevelNode));
            UIObjectFactory.SetPackageItemExtension(NextFoodNode.URL, typeof(NextFoodNode));
            UIObjectFactory.SetPackageItemExtension(FoodBarBgNode.URL, typeof(FoodBarBgNode));
            UIObjectFactory.SetPackageItemExtension(FacebookShareBtn.URL, typeof(FacebookShareBtn));
            // MergeFoodMainNode uses a literal URL, which must match the package item exactly.
            UIObjectFactory.SetPackageItemExtension("ui://i3j9afomowqk1", typeof(MergeFoodMainNode));
        }
    }
}
