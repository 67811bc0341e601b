/*
 * Registers the custom classes of the EducationUI package with FairyGUI's object factory, mapping
 * each package item URL to its C# type. Once registered, UIPackage.CreateObject and the building
 * of nested children create these types instead of base FairyGUI components. That is what lets the
 * CreateInstance methods and the child casts in ConstructFromXML succeed, so BindAll has to run
 * before any EducationUI item is created.
 */
namespace EducationUI
{
	public class EducationUIBinder
	{
		public EducationUIBinder()
		{
		}

		/// <summary>
		/// Each call only records a URL-to-type mapping, so the order of these calls does not
		/// matter; a second call for the same URL replaces the earlier mapping.
		/// </summary>
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(GourmetNode.URL, typeof(EducationUI.GourmetNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(QuickBuyBtn.URL, typeof(EducationUI.QuickBuyBtn));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(QuickBuyMaskIconNode.URL, typeof(EducationUI.QuickBuyMaskIconNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(EducationBgNode.URL, typeof(EducationUI.EducationBgNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(StartNode.URL, typeof(EducationUI.StartNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(EndNode.URL, typeof(EducationUI.EndNode));
			// Where a line passes a literal URL instead of a URL constant, the string must equal
			// the item's URL in the published package; if it does not, the mapping never matches
			// and the item is built as its base type.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsfsg3tadiv0", typeof(EducationUI.SpeedBtn));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsfsg3tadiv3", typeof(EducationUI.ShopBtn));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UserLevelNode.URL, typeof(EducationUI.UserLevelNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(CuttingBoardNode.URL, typeof(EducationUI.CuttingBoardNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsgt91tadiu9", typeof(EducationUI.EducationMainNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsgwnt0", typeof(EducationUI.EducationNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lshauttadivo", typeof(EducationUI.RightButton));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsixbatadivq", typeof(EducationUI.KitchenTableNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(FoodLevelNode.URL, typeof(EducationUI.FoodLevelNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lskp1ztadiw8", typeof(EducationUI.VipButton));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(EduCommonBtn.URL, typeof(EducationUI.EduCommonBtn));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsl6xwtadivd", typeof(EducationUI.HandbookBtn));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsl6xwtadive", typeof(EducationUI.WorldMapBtn));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsl6xwtadivm", typeof(EducationUI.GastronomeSmallNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(RunwaymainNode.URL, typeof(EducationUI.RunwaymainNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(Runwayevent1Node.URL, typeof(EducationUI.Runwayevent1Node));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(Runwayevent2Node.URL, typeof(EducationUI.Runwayevent2Node));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(Runwayevent3Node.URL, typeof(EducationUI.Runwayevent3Node));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(Runwayevent4Node.URL, typeof(EducationUI.Runwayevent4Node));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lspekttadiua", typeof(EducationUI.FoodNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(TableNode.URL, typeof(EducationUI.TableNode));
			// TableNode casts its children to StartNode, EndNode, CuttingBoardNode, SpeedBtn,
			// QuickBuyBtn and ShopBtn, and CuttingBoardNode casts to PlateNode, so all of these
			// entries are needed before a TableNode is created.
			FairyGUI.UIObjectFactory.SetPackageItemExtension(PlateNode.URL, typeof(EducationUI.PlateNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i5c3g3lsplnctadiwh", typeof(EducationUI.FoodCircleNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(NoticeInformationNode.URL, typeof(EducationUI.NoticeInformationNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(NoticeInfoNode.URL, typeof(EducationUI.NoticeInfoNode));
		}
	}
}
