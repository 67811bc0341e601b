/*
 * Test list cell button that stores child 0 as a background image after base construction.
 */
using FairyGUI;

namespace TestUI
{
    public class TestCellNode : GButton
    {
		public GImage bg;
		public const string URL = "ui://szy81fhdojsc1";

		public static TestCellNode CreateInstance()
		{
			return (TestCellNode)UIPackage.CreateObject("TestUI", "TestCellNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
		}
	}
}
