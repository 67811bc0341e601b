/*
 * Gives typed classes to the CollectUI package's main view, its inner panel, its title and its
 * list node. CollectMainNode holds a CollectNode child, which carries two controllers, a list and
 * three transitions, all read by index after the base ConstructFromXML call.
 * CollectUIBinder.BindAll registers these four classes through their URL constants and two more
 * through literal URLs. It must run before these items are created.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace CollectUI
{
	public class CollectCommonListNode: GComponent
	{
		public GList list;
		public GGraph maskNode;
		public const string URL = "ui://ahxreagfwj3v8";

		public static CollectCommonListNode CreateInstance()
		{
			return (CollectCommonListNode)UIPackage.CreateObject("CollectUI", "CollectCommonListNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			list = (GList)GetChildAt(0);
			// The list is read before the graph; if their order in the item is swapped, both casts
			// throw.
			maskNode = (GGraph)GetChildAt(1);
		}
	}

	public class CollectMainNode: GComponent
	{
		public GButton fullScreenCloseButton;
		public CollectNode mainNode;
		public GButton closeButton;
		public const string URL = "ui://ahxreagfpvl91";

		public static CollectMainNode CreateInstance()
		{
			return (CollectMainNode)UIPackage.CreateObject("CollectUI", "CollectMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			fullScreenCloseButton = (GButton)GetChildAt(0);
			// This cast needs CollectNode's URL registered in BindAll before the main view is
			// built.
			mainNode = (CollectNode)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
		}
	}

	public class CollectNode: GComponent
	{
		public Controller status;
		public Controller showType;
		public GLabel titleBg;
		public GButton tabBtn1;
		public GButton tabBtn2;
		public GLoader bg;
		public GList list;
		public Transition showAni;
		public Transition tapAni1;
		public Transition tapAni2;
		public const string URL = "ui://ahxreagfpvl95";

		public static CollectNode CreateInstance()
		{
			return (CollectNode)UIPackage.CreateObject("CollectUI", "CollectNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			showType = GetControllerAt(1);
			titleBg = (GLabel)GetChildAt(0);
			tabBtn1 = (GButton)GetChildAt(1);
			tabBtn2 = (GButton)GetChildAt(2);
			bg = (GLoader)GetChildAt(3);
			list = (GList)GetChildAt(4);
			// Transitions have their own numbering, separate from children and controllers; these
			// three are the first entries in the item's transition list.
			showAni = GetTransitionAt(0);
			tapAni1 = GetTransitionAt(1);
			tapAni2 = GetTransitionAt(2);
		}
	}

	public class CollectTitleNode: GComponent
	{
		public GTextField titleLabel;
		public const string URL = "ui://ahxreagfpvl92";

		public static CollectTitleNode CreateInstance()
		{
			return (CollectTitleNode)UIPackage.CreateObject("CollectUI", "CollectTitleNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0 and 1 are unnamed; the title text is the third child.
			titleLabel = (GTextField)GetChildAt(2);
		}
	}

	public class CollectUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(CollectMainNode.URL, typeof(CollectMainNode));
			UIObjectFactory.SetPackageItemExtension(CollectTitleNode.URL, typeof(CollectTitleNode));
			// These two types are registered by literal URL rather than by a constant, so a
			// changed address in the package has to be edited into these strings by hand.
			UIObjectFactory.SetPackageItemExtension("ui://ahxreagfpvl93", typeof(CollectIemNode));
			UIObjectFactory.SetPackageItemExtension("ui://ahxreagfpvl94", typeof(CollectCommonNode));
			UIObjectFactory.SetPackageItemExtension(CollectNode.URL, typeof(CollectNode));
			UIObjectFactory.SetPackageItemExtension(CollectCommonListNode.URL, typeof(CollectCommonListNode));
		}
	}
}
