/*
 * Gives the BoostUI package's editor-built components typed C# classes. Each class pairs a package
 * URL with a CreateInstance factory and a ConstructFromXML override; after calling the base
 * ConstructFromXML, that override stores chosen children and controllers in public fields by
 * position. BoostUIBinder.BindAll maps all six URLs to their classes. It must run before any of
 * these items is created, because both the factory casts and the typed child fields depend on that
 * mapping.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace BoostUI
{
	/// <summary>
	/// Root view of the package. Its children at positions 4, 5, 9, 10 and 11 are classes bound in
	/// this file, so their casts succeed only when those items are registered as well.
	/// </summary>
	public class BoostMainNode: GComponent
	{
		public GGraph bg;
		public GLabel titleNode;
		public GImage vipIcon;
		public GButton closeButton;
		public CashNode cashNode;
		public RemoveAdsNode removeAdsNode;
		public GComponent descNode;
		public GComponent foodNode;
		public GComponent waiterNode;
		public SpeedNode speedNode;
		public GemNode gemNode;
		public BuyButton buyBtn;
		public GButton privacyBtn;
		/// <summary>
		/// Key used by BindAll to tie this class to one editor item, so it must match that item's
		/// address in the exported package.
		/// </summary>
		public const string URL = "ui://i66vpns0kp1z4c";

		public static BoostMainNode CreateInstance()
		{
			// The result is a BoostMainNode only if BindAll registered URL first; otherwise the
			// factory builds a plain component and this cast throws InvalidCastException.
			return (BoostMainNode)UIPackage.CreateObject("BoostUI", "BoostMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices follow the item's child order. Every position from 0 to 12 is read, so
			// reordering children in the editor without changing these numbers makes a cast throw
			// or points a field at the wrong child.
			bg = (GGraph)GetChildAt(0);
			titleNode = (GLabel)GetChildAt(1);
			vipIcon = (GImage)GetChildAt(2);
			closeButton = (GButton)GetChildAt(3);
			cashNode = (CashNode)GetChildAt(4);
			removeAdsNode = (RemoveAdsNode)GetChildAt(5);
			descNode = (GComponent)GetChildAt(6);
			foodNode = (GComponent)GetChildAt(7);
			waiterNode = (GComponent)GetChildAt(8);
			speedNode = (SpeedNode)GetChildAt(9);
			gemNode = (GemNode)GetChildAt(10);
			buyBtn = (BuyButton)GetChildAt(11);
			privacyBtn = (GButton)GetChildAt(12);
		}
	}

	public class SpeedNode: GComponent
	{
		public GImage markBg;
		public GTextField title;
		public const string URL = "ui://i66vpns0kp1z4i";

		public static SpeedNode CreateInstance()
		{
			return (SpeedNode)UIPackage.CreateObject("BoostUI", "SpeedNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Only children 1 and 3 are named; the rest stay reachable only through GetChildAt.
			markBg = (GImage)GetChildAt(1);
			title = (GTextField)GetChildAt(3);
		}
	}

	public class CashNode: GComponent
	{
		public GTextField titleLabel;
		public const string URL = "ui://i66vpns0kp1z4j";

		public static CashNode CreateInstance()
		{
			return (CashNode)UIPackage.CreateObject("BoostUI", "CashNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			titleLabel = (GTextField)GetChildAt(1);
		}
	}

	public class RemoveAdsNode: GComponent
	{
		public GTextField titleLabel;
		public const string URL = "ui://i66vpns0kp1z4k";

		public static RemoveAdsNode CreateInstance()
		{
			return (RemoveAdsNode)UIPackage.CreateObject("BoostUI", "RemoveAdsNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			titleLabel = (GTextField)GetChildAt(1);
		}
	}

	public class GemNode: GComponent
	{
		public GTextField titleLabel;
		public const string URL = "ui://i66vpns0kp1z4l";

		public static GemNode CreateInstance()
		{
			return (GemNode)UIPackage.CreateObject("BoostUI", "GemNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The label is the third child here, not the second as in CashNode and RemoveAdsNode.
			titleLabel = (GTextField)GetChildAt(2);
		}
	}

	public class BuyButton: GButton
	{
		public Controller status;
		public GLoader bg;
		public GTextField titleLabel;
		public GTextField tipsLabel;
		public GTextField titleLabel2;
		public const string URL = "ui://i66vpns0kp1z4m";

		public static BuyButton CreateInstance()
		{
			return (BuyButton)UIPackage.CreateObject("BoostUI", "BuyButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers are numbered separately from children, so controller 0 and child 0 are
			// different objects.
			status = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			titleLabel = (GTextField)GetChildAt(1);
			tipsLabel = (GTextField)GetChildAt(2);
			titleLabel2 = (GTextField)GetChildAt(3);
		}
	}

	public class BoostUIBinder
	{
		public static void BindAll()
		{
			// Each call applies to every later instance of that item, including ones built as
			// children of BoostMainNode.
			UIObjectFactory.SetPackageItemExtension(BoostMainNode.URL, typeof(BoostMainNode));
			UIObjectFactory.SetPackageItemExtension(SpeedNode.URL, typeof(SpeedNode));
			UIObjectFactory.SetPackageItemExtension(CashNode.URL, typeof(CashNode));
			UIObjectFactory.SetPackageItemExtension(RemoveAdsNode.URL, typeof(RemoveAdsNode));
			UIObjectFactory.SetPackageItemExtension(GemNode.URL, typeof(GemNode));
			UIObjectFactory.SetPackageItemExtension(BuyButton.URL, typeof(BuyButton));
		}
	}
}
