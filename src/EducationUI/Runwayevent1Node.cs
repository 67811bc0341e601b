/*
 * Binds the Runwayevent1Node component, keeping its first three children as loaders: runwayBg,
 * runwayEffectTop and runwayEffectBottom. The casts throw if any of those children is a different
 * kind of object.
 */
namespace EducationUI
{
	public class Runwayevent1Node: FairyGUI.GComponent
	{
		public FairyGUI.GLoader runwayBg;
		public FairyGUI.GLoader runwayEffectTop;
		public FairyGUI.GLoader runwayEffectBottom;

		public const string URL = "ui://i5c3g3lspccstadiwc";

		public Runwayevent1Node()
		{
		}

		public static Runwayevent1Node CreateInstance()
		{
			return (Runwayevent1Node)FairyGUI.UIPackage.CreateObject("EducationUI", "Runwayevent1Node");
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
