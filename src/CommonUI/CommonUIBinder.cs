/*
 * Registers the CommonUI package's classes with the FairyGUI object factory. From then on, every
 * creation of a listed item, whether by CreateInstance or as a child of another component, yields
 * the mapped class. Most lines use a type's URL constant, and the others pass the address as a
 * string literal.
 */
using FairyGUI;

namespace CommonUI
{
    public class CommonUIBinder
    {
        /// <summary>
        /// Must run before any CommonUI item with a typed child is created. For example,
        /// AlertNode's cast of its first child to AlertContentNode depends on the AlertContentNode
        /// registration below.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(AlertSurePopupNode.URL, typeof(AlertSurePopupNode));
            // This literal is the same string as AlertNode.URL. The literals for
            // AlertCancelButton, AlertContentNode and AlertConfirmButton likewise equal their
            // constants, and changing a constant does not update these lines, so both must be
            // edited together.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvg7oo0", typeof(AlertNode));
            UIObjectFactory.SetPackageItemExtension(EventComingSoonBtnNode.URL, typeof(EventComingSoonBtnNode));
            UIObjectFactory.SetPackageItemExtension(EventUnlockMainNode.URL, typeof(EventUnlockMainNode));
            UIObjectFactory.SetPackageItemExtension(EventUnlockNode.URL, typeof(EventUnlockNode));
            UIObjectFactory.SetPackageItemExtension(ResourceNode.URL, typeof(ResourceNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvm3bp1c", typeof(AlertCancelButton));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvm5umta7d", typeof(AlertContentNode));
            UIObjectFactory.SetPackageItemExtension(FoodUnlockNode2.URL, typeof(FoodUnlockNode2));
            UIObjectFactory.SetPackageItemExtension(EventLockNode.URL, typeof(EventLockNode));
            // The types registered from here on by literal URL are known to the factory only under
            // these strings, so the item addresses in the package must match them exactly.
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3tah7", typeof(IncomeCountNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3tah8", typeof(EffectPoolNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3tah9", typeof(LocusAnimationNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3taha", typeof(ObjectLocusNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvnge3tahb", typeof(ObjectNode));
            UIObjectFactory.SetPackageItemExtension(EventRewardCellNode.URL, typeof(EventRewardCellNode));
            UIObjectFactory.SetPackageItemExtension(EventAlertMainNode.URL, typeof(EventAlertMainNode));
            UIObjectFactory.SetPackageItemExtension(CityIconNode.URL, typeof(CityIconNode));
            UIObjectFactory.SetPackageItemExtension(EventChefCellNode.URL, typeof(EventChefCellNode));
            UIObjectFactory.SetPackageItemExtension(EventButton.URL, typeof(EventButton));
            UIObjectFactory.SetPackageItemExtension(EventAlertNode.URL, typeof(EventAlertNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvozg7tahk", typeof(TitleNode3));
            UIObjectFactory.SetPackageItemExtension(EventInsertMainNode.URL, typeof(EventInsertMainNode));
            UIObjectFactory.SetPackageItemExtension(EventInsertNode.URL, typeof(EventInsertNode));
            UIObjectFactory.SetPackageItemExtension(EventLockChefCellNode.URL, typeof(EventLockChefCellNode));
            UIObjectFactory.SetPackageItemExtension(RewardCellNode.URL, typeof(RewardCellNode));
            UIObjectFactory.SetPackageItemExtension(ResourceGetNode.URL, typeof(ResourceGetNode));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpfu211", typeof(AlertConfirmButton));
            UIObjectFactory.SetPackageItemExtension("ui://qplaitbvpvl9tags", typeof(TitleNode));
            UIObjectFactory.SetPackageItemExtension(FoodUnlockNode.URL, typeof(FoodUnlockNode));
            UIObjectFactory.SetPackageItemExtension(EventUnlockBtnNode.URL, typeof(EventUnlockBtnNode));
            UIObjectFactory.SetPackageItemExtension(EventLockMainNode.URL, typeof(EventLockMainNode));
            UIObjectFactory.SetPackageItemExtension(PopupTitleNode.URL, typeof(PopupTitleNode));
            UIObjectFactory.SetPackageItemExtension(LevelRewardNode.URL, typeof(LevelRewardNode));
            UIObjectFactory.SetPackageItemExtension(SpeedUpPropNode1.URL, typeof(SpeedUpPropNode1));
            UIObjectFactory.SetPackageItemExtension(SpeedUpPropNode2.URL, typeof(SpeedUpPropNode2));
            UIObjectFactory.SetPackageItemExtension(GastronomeRewardNode.URL, typeof(GastronomeRewardNode));
            UIObjectFactory.SetPackageItemExtension(ResourceGetMainNode.URL, typeof(ResourceGetMainNode));
        }
    }
}
