/*
 * Wraps the CuttingBoardNode component of the EducationUI package, caching its two controllers and
 * eighteen children in typed fields once FairyGUI has built them from XML. CreateInstance asks the
 * package for the item and casts the result, so the cast holds only when the URL is mapped to this
 * class, as EducationUIBinder.BindAll does.
 */
namespace EducationUI
{
	public class CuttingBoardNode: FairyGUI.GComponent
	{
		public FairyGUI.Controller countStatus;
		public FairyGUI.Controller eventType;
		public FairyGUI.GLoader icon;
		public PlateNode plateNode1;
		public PlateNode plateNode2;
		public PlateNode plateNode3;
		public PlateNode plateNode4;
		public PlateNode plateNode5;
		public PlateNode plateNode6;
		public PlateNode plateNode7;
		public PlateNode plateNode8;
		public PlateNode plateNode9;
		public PlateNode plateNode10;
		public PlateNode plateNode11;
		public PlateNode plateNode12;
		public PlateNode plateNode13;
		public PlateNode plateNode14;
		public PlateNode plateNode15;
		public FairyGUI.GButton plateAddBtn;
		public FairyGUI.GGraph guideNode;

		public const string URL = "ui://i5c3g3lsfsg3tadiv6";

		public CuttingBoardNode()
		{
		}

		public static CuttingBoardNode CreateInstance()
		{
			return (CuttingBoardNode)FairyGUI.UIPackage.CreateObject("EducationUI", "CuttingBoardNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			// The base call builds controllers and children from the XML, so the lookups below
			// would find nothing if they ran before it.
			base.ConstructFromXML(xml);

			countStatus = GetControllerAt(0);
			eventType = GetControllerAt(1);
			icon = (FairyGUI.GLoader)GetChildAt(0);
			// Children 1 to 15 are cast to PlateNode, which works only if PlateNode is registered
			// with the object factory; otherwise the child is built as a base FairyGUI type and
			// the cast throws InvalidCastException.
			plateNode1 = (PlateNode)GetChildAt(1);
			plateNode2 = (PlateNode)GetChildAt(2);
			plateNode3 = (PlateNode)GetChildAt(3);
			plateNode4 = (PlateNode)GetChildAt(4);
			plateNode5 = (PlateNode)GetChildAt(5);
			plateNode6 = (PlateNode)GetChildAt(6);
			plateNode7 = (PlateNode)GetChildAt(7);
			plateNode8 = (PlateNode)GetChildAt(8);
			plateNode9 = (PlateNode)GetChildAt(9);
			plateNode10 = (PlateNode)GetChildAt(10);
			plateNode11 = (PlateNode)GetChildAt(11);
			plateNode12 = (PlateNode)GetChildAt(12);
			plateNode13 = (PlateNode)GetChildAt(13);
			plateNode14 = (PlateNode)GetChildAt(14);
			plateNode15 = (PlateNode)GetChildAt(15);
			plateAddBtn = (FairyGUI.GButton)GetChildAt(16);
			guideNode = (FairyGUI.GGraph)GetChildAt(17);
		}
	}
}
