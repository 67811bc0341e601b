/*
 * Binds Runwayevent4Node with the same child layout as Runwayevent1Node: three loaders at indexes
 * 0, 1 and 2 for runwayBg, runwayEffectTop and runwayEffectBottom, read after the base call.
 */
namespace EducationUI
{
	public class Runwayevent4Node: FairyGUI.GComponent
	{
		public FairyGUI.GLoader runwayBg;
		public FairyGUI.GLoader runwayEffectTop;
		public FairyGUI.GLoader runwayEffectBottom;

		public const string URL = "ui://i5c3g3lspccstadiwg";

		public Runwayevent4Node()
		{
		}

		public static Runwayevent4Node CreateInstance()
		{
			return (Runwayevent4Node)FairyGUI.UIPackage.CreateObject("EducationUI", "Runwayevent4Node");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			runwayBg = (FairyGUI.GLoader)GetChildAt(0);
			runwayEffectTop = (FairyGUI.GLoader)GetChildAt(1);
			runwayEffectBottom = (FairyGUI.GLoader)GetChildAt(2);
		}
	}
}
