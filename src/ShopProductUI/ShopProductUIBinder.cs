/*
 * Binds the three ShopProductUI item URLs to their classes so package creation yields those types;
 * run it before creating them.
 */
using FairyGUI;

namespace ShopProductUI
{
    public class ShopProductUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(ShopProductMainNode.URL, typeof(ShopProductMainNode));
            UIObjectFactory.SetPackageItemExtension("ui://r9o317d4peuvj", typeof(ShopProductCellNode));
            UIObjectFactory.SetPackageItemExtension(GemNode.URL, typeof(GemNode));
        }
    }
}
