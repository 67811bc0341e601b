/*
 * Uses the same layout as CityListArrorButton but its own URL: the images at children 0 and 1 are
 * bound once the base has built them, so each class is registered separately in EventUIBinder.
 */
namespace EventUI
{
	public class CityListArrorButton1: FairyGUI.GButton
	{
		public FairyGUI.GImage bg1;
		public FairyGUI.GImage arrorIcon;

		public const string URL = "ui://4sig3o4pozg7k";

		public CityListArrorButton1()
		{
		}

		public static CityListArrorButton1 CreateInstance()
		{
			return (CityListArrorButton1)FairyGUI.UIPackage.CreateObject("EventUI", "CityListArrorButton1");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg1 = (FairyGUI.GImage)GetChildAt(0);
			arrorIcon = (FairyGUI.GImage)GetChildAt(1);
		}
	}
}
