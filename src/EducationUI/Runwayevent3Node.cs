/*
 * Binds the Runwayevent3Node component, keeping its first six children in fields. Children 0, 1, 4
 * and 5 are cast to images and children 2 and 3 to graphs. Each cast has to match the kind of
 * object at that index, or it throws.
 */
namespace EducationUI
{
	public class Runwayevent3Node: FairyGUI.GComponent
	{
		public FairyGUI.GImage runwayBg1;
		public FairyGUI.GImage runwayBg2;
		public FairyGUI.GGraph runwayBg11;
		public FairyGUI.GGraph runwayBg22;
		public FairyGUI.GImage runwayBg111;
		public FairyGUI.GImage runwayBg222;

		public const string URL = "ui://i5c3g3lspccstadiwf";

		public Runwayevent3Node()
		{
		}

		public static Runwayevent3Node CreateInstance()
		{
			return (Runwayevent3Node)FairyGUI.UIPackage.CreateObject("EducationUI", "Runwayevent3Node");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			runwayBg1 = (FairyGUI.GImage)GetChildAt(0);
			runwayBg2 = (FairyGUI.GImage)GetChildAt(1);
			runwayBg11 = (FairyGUI.GGraph)GetChildAt(2);
			runwayBg22 = (FairyGUI.GGraph)GetChildAt(3);
			runwayBg111 = (FairyGUI.GImage)GetChildAt(4);
			runwayBg222 = (FairyGUI.GImage)GetChildAt(5);
		}
	}
}
