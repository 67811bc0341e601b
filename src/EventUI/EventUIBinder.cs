/*
 * Registers the custom classes of the EventUI package with FairyGUI's object factory, so items at
 * these URLs are created as the mapped C# types. It has to run before any EventUI item is created.
 * Two entries use URL constants; the rest use literal strings, which must match the package
 * exactly.
 */
namespace EventUI
{
	public class EventUIBinder
	{
		public EventUIBinder()
		{
		}

		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://4sig3o4pozg79", typeof(EventUI.WorldmapNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://4sig3o4pozg7a", typeof(EventUI.CityMapNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://4sig3o4pozg7c", typeof(EventUI.CityNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://4sig3o4pozg7e", typeof(EventUI.WorldmapMainNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://4sig3o4pozg7g", typeof(EventUI.CityListCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://4sig3o4pozg7i", typeof(EventUI.CityListNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(CityListArrorButton.URL, typeof(EventUI.CityListArrorButton));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(CityListArrorButton1.URL, typeof(EventUI.CityListArrorButton1));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://4sig3o4pr0hcm", typeof(EventUI.CityListButton));
		}
	}
}
