/*
 * Binds the Runwayevent2Node component; only child index 7 is kept, as a loader, so children 0 to
 * 6 have no fields here.
 */
namespace EducationUI
{
	public class Runwayevent2Node: FairyGUI.GComponent
	{
		public FairyGUI.GLoader runwayBg;

		public const string URL = "ui://i5c3g3lspccstadiwd";

		public Runwayevent2Node()
		{
		}

		public static Runwayevent2Node CreateInstance()
		{
			return (Runwayevent2Node)FairyGUI.UIPackage.CreateObject("EducationUI", "Runwayevent2Node");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			runwayBg = (FairyGUI.GLoader)GetChildAt(7);
		}
	}
}
