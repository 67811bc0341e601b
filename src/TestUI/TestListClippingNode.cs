/*
 * Clipping test panel binding a background graph, a list and a mask graph from children 0–2 after
 * the base component is built.
 */
using FairyGUI;

namespace TestUI
{
    public class TestListClippingNode : GComponent
    {
		public GGraph background;
		public GList list;
		public GGraph maskGraph;
		public const string URL = "ui://szy81fhdwjnxd";

		public static TestListClippingNode CreateInstance()
		{
			return (TestListClippingNode)UIPackage.CreateObject("TestUI", "TestListClippingNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			background = (GGraph)GetChildAt(0);
			list = (GList)GetChildAt(1);
			maskGraph = (GGraph)GetChildAt(2);
		}
	}
}
