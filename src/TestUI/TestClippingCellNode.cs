/*
 * Cell for clipping tests made of two graphs, the background at child 0 and another graph at child
 * 1.
 */
using FairyGUI;

namespace TestUI
{
    public class TestClippingCellNode : GComponent
    {
		public GGraph background;
		public GGraph graph;
		public const string URL = "ui://szy81fhdwjnxe";

		public static TestClippingCellNode CreateInstance()
		{
			return (TestClippingCellNode)UIPackage.CreateObject("TestUI", "TestClippingCellNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			background = (GGraph)GetChildAt(0);
			graph = (GGraph)GetChildAt(1);
		}
	}
}
