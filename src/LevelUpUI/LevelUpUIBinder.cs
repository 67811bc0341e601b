/*
 * Registers the LevelUpUI item classes with UIObjectFactory. The level bar, reward and title nodes
 * are then created as their typed classes.
 */
namespace LevelUpUI
{
    using FairyGUI;
    
    public class LevelUpUIBinder
    {
        
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(LevelTitleNode.URL, typeof(LevelTitleNode));
            UIObjectFactory.SetPackageItemExtension(RewardCellNode.URL, typeof(RewardCellNode));
            // LevelUpMainNode is registered by a literal URL, which must match the package item
            // exactly.
            UIObjectFactory.SetPackageItemExtension("ui://i9ryl1xmpvl91", typeof(LevelUpMainNode));
            UIObjectFactory.SetPackageItemExtension(LevelRewardNode.URL, typeof(LevelRewardNode));
            UIObjectFactory.SetPackageItemExtension(LevelBarNode.URL, typeof(LevelBarNode));
            UIObjectFactory.SetPackageItemExtension(LevelBarRewardNode.URL, typeof(LevelBarRewardNode));
            UIObjectFactory.SetPackageItemExtension(LevelRewardCellNode.URL, typeof(LevelRewardCellNode));
        }
    }
}
