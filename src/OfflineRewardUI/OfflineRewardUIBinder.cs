/*
 * Maps three OfflineRewardUI package items to their C# classes so UIPackage creates those classes;
 * it must run before any of them is created.
 */
using FairyGUI;

namespace OfflineRewardUI
{
    public class OfflineRewardUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(VipNode.URL, typeof(VipNode));
            UIObjectFactory.SetPackageItemExtension("ui://4ujne8btrj3j1", typeof(OfflineRewardMainNode));
            UIObjectFactory.SetPackageItemExtension(OfflineRewardNode.URL, typeof(OfflineRewardNode));
        }
    }
}
