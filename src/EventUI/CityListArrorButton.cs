/*
 * Binds the CityListArrorButton button from the EventUI package, keeping its two image children,
 * bg1 and arrorIcon, which exist only after base.ConstructFromXML has parsed the XML.
 */
namespace EventUI
{
	public class CityListArrorButton: FairyGUI.GButton
	{
		public FairyGUI.GImage bg1;
		public FairyGUI.GImage arrorIcon;

		public const string URL = "ui://4sig3o4pozg7j";

		public CityListArrorButton()
		{
		}

		public static CityListArrorButton CreateInstance()
		{
			return (CityListArrorButton)FairyGUI.UIPackage.CreateObject("EventUI", "CityListArrorButton");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg1 = (FairyGUI.GImage)GetChildAt(0);
			arrorIcon = (FairyGUI.GImage)GetChildAt(1);
		}
	}
}
