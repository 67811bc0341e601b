/*
 * Registers eleven ShopUI items with their classes so UIPackage builds each one as its subclass
 * and runs its ConstructFromXML child binding.
 */
using FairyGUI;

namespace ShopUI
{
    public class ShopUIBinder
    {
        /// <summary>
        /// Call this before any ShopUI object is created; ShopMainNode's cast of child 1 to
        /// ShopNode needs that item's registration.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(ChefLockNode.URL, typeof(ChefLockNode));
            // Four items use literal URL strings instead of a URL constant, so they must be kept
            // in step with the package by hand.
            UIObjectFactory.SetPackageItemExtension("ui://5l51tv0dl6xw1", typeof(ShopNode));
            UIObjectFactory.SetPackageItemExtension(ShopMainNode.URL, typeof(ShopMainNode));
            UIObjectFactory.SetPackageItemExtension(FoodBarBgNode.URL, typeof(FoodBarBgNode));
            UIObjectFactory.SetPackageItemExtension(FoodNode.URL, typeof(FoodNode));
            UIObjectFactory.SetPackageItemExtension("ui://5l51tv0dl6xw6", typeof(FoodCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://5l51tv0dqs2wa", typeof(ChefCellNode));
            UIObjectFactory.SetPackageItemExtension(ChefNode.URL, typeof(ChefNode));
            UIObjectFactory.SetPackageItemExtension("ui://5l51tv0dqs2wc", typeof(ChefDescNode));
            UIObjectFactory.SetPackageItemExtension(PopupTitleNode.URL, typeof(PopupTitleNode));
            UIObjectFactory.SetPackageItemExtension(InvitationDescNode.URL, typeof(InvitationDescNode));
        }
    }
}
