/*
 * Binds the TableNode component, caching one controller and thirteen children, several of which
 * are custom node classes themselves. The casts to StartNode, EndNode, CuttingBoardNode, SpeedBtn,
 * QuickBuyBtn and ShopBtn succeed only after EducationUIBinder.BindAll has registered those types.
 */
namespace EducationUI
{
	public class TableNode: FairyGUI.GComponent
	{
		public FairyGUI.Controller eventType;
		public FairyGUI.GLoader runwayBg;
		public FairyGUI.GGraph ltNode;
		public FairyGUI.GGraph rbNode;
		public FairyGUI.GGraph checkCircleGraph;
		public StartNode startNode;
		public EndNode endNode;
		public CuttingBoardNode cuttingBoardNode;
		public FairyGUI.GGraph speedGuideNode;
		public FairyGUI.GGraph quickBuyGuideNode;
		public SpeedBtn speedBtn;
		public QuickBuyBtn quickBuyBtn;
		public FairyGUI.GGraph shopGuideNode;
		public ShopBtn shopBtn;

		public const string URL = "ui://i5c3g3lspekttadiub";

		public TableNode()
		{
		}

		public static TableNode CreateInstance()
		{
			return (TableNode)FairyGUI.UIPackage.CreateObject("EducationUI", "TableNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			eventType = GetControllerAt(0);
			runwayBg = (FairyGUI.GLoader)GetChildAt(0);
			ltNode = (FairyGUI.GGraph)GetChildAt(1);
			rbNode = (FairyGUI.GGraph)GetChildAt(2);
			checkCircleGraph = (FairyGUI.GGraph)GetChildAt(3);
			// Indexes 4 to 6, 9, 10 and 12 hold the custom child nodes; inserting a child in the
			// package shifts every later index.
			startNode = (StartNode)GetChildAt(4);
			endNode = (EndNode)GetChildAt(5);
			cuttingBoardNode = (CuttingBoardNode)GetChildAt(6);
			speedGuideNode = (FairyGUI.GGraph)GetChildAt(7);
			quickBuyGuideNode = (FairyGUI.GGraph)GetChildAt(8);
			speedBtn = (SpeedBtn)GetChildAt(9);
			quickBuyBtn = (QuickBuyBtn)GetChildAt(10);
			shopGuideNode = (FairyGUI.GGraph)GetChildAt(11);
			shopBtn = (ShopBtn)GetChildAt(12);
		}
	}
}
