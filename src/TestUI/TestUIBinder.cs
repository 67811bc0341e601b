/*
 * Registers six FairyGUI component classes with UIObjectFactory, so objects created from each
 * package URL are built as that class rather than a plain component; BindAll must run before any
 * of them is created.
 */
using FairyGUI;

namespace TestUI
{
    public class TestUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(TestNode.URL, typeof(TestNode));
            UIObjectFactory.SetPackageItemExtension(TestCellNode.URL, typeof(TestCellNode));
            UIObjectFactory.SetPackageItemExtension(TestMainNode.URL, typeof(TestMainNode));
            UIObjectFactory.SetPackageItemExtension(TestListClippingNode.URL, typeof(TestListClippingNode));
            UIObjectFactory.SetPackageItemExtension(TestClippingCellNode.URL, typeof(TestClippingCellNode));
            UIObjectFactory.SetPackageItemExtension(TestPVEStageMainNode.URL, typeof(TestPVEStageMainNode));
        }
    }
}
