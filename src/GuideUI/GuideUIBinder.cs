/*
 * Registers every GuideUI item class with UIObjectFactory, so creating those package items yields
 * the typed classes. It must run before any of them is created, including children nested inside
 * other items.
 */
namespace GuideUI
{
    using FairyGUI;
    
    public class GuideUIBinder
    {
        
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(GesturesEffectNode.URL, typeof(GesturesEffectNode));
            UIObjectFactory.SetPackageItemExtension(GuideCircleMaskNode.URL, typeof(GuideCircleMaskNode));
            // Three entries pass a literal URL instead of a class URL constant. Each literal has
            // to match the package item exactly, or FairyGUI falls back to a plain component for
            // that item.
            UIObjectFactory.SetPackageItemExtension("ui://8zd6mgzzjzdjw", typeof(NpcDialogNode));
            UIObjectFactory.SetPackageItemExtension(GuideBlockMaskNode.URL, typeof(GuideBlockMaskNode));
            UIObjectFactory.SetPackageItemExtension(GuideBgMaskNode.URL, typeof(GuideBgMaskNode));
            UIObjectFactory.SetPackageItemExtension("ui://8zd6mgzzqu4x0", typeof(GuideGesturesNode));
            UIObjectFactory.SetPackageItemExtension(GuideMaskNode.URL, typeof(GuideMaskNode));
            UIObjectFactory.SetPackageItemExtension(GesturesMainNode.URL, typeof(GesturesMainNode));
            UIObjectFactory.SetPackageItemExtension("ui://8zd6mgzzqu4x5", typeof(GuideNodeLayer));
            UIObjectFactory.SetPackageItemExtension(GuideTouchNode.URL, typeof(GuideTouchNode));
            // The order of registration does not matter; it only matters that all entries are
            // registered before creation.
            UIObjectFactory.SetPackageItemExtension(NPCTextNode.URL, typeof(NPCTextNode));
        }
    }
}
