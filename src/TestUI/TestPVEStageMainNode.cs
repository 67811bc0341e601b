/*
 * Test stage screen that keeps a label background, a list and a close button, read from children
 * 0–2 after base construction.
 */
using FairyGUI;

namespace TestUI
{
    public class TestPVEStageMainNode : GComponent
    {
		public GLabel bg;
		public GList list;
		public GButton closeButton;
		public const string URL = "ui://szy81fhdeugdc";

		public static TestPVEStageMainNode CreateInstance()
		{
			return (TestPVEStageMainNode)UIPackage.CreateObject("TestUI", "TestPVEStageMainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GLabel)GetChildAt(0);
			list = (GList)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
		}
	}
}
