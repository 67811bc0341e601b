/*
 * Binds typed C# classes to the buttons and the icon mask node of the ButtonUI package. Each class
 * pairs a package URL with a CreateInstance factory and a ConstructFromXML override. After calling
 * the base ConstructFromXML, that override stores selected controllers and children in public
 * fields by index, and positions not named stay as unnamed children. ButtonUIBinder.BindAll
 * registers all eighteen classes by URL and has to run before any of them is created; otherwise
 * the CreateInstance casts fail and GastronomeButton cannot type its IconMaskNode child.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	/// <summary>
	/// AdButton1 and AdButton2 read the same positions, so both items need the same child layout
	/// for the casts to hold; children 1 and 2 are left unnamed.
	/// </summary>
	public class AdButton1: GButton
	{
		public Controller status;
		public GLoader bg;
		public GGroup titleGroup;
		public GTextField tipsLabel;
		public const string URL = "ui://1urp4ybgl6xwtadiv9";

		public static AdButton1 CreateInstance()
		{
			return (AdButton1)UIPackage.CreateObject("ButtonUI", "AdButton1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller indices are counted apart from child indices, so controller 0 and child 0
			// are different objects.
			status = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			// A group takes a slot in the child order like any other object, which is why
			// titleGroup is read from index 3.
			titleGroup = (GGroup)GetChildAt(3);
			tipsLabel = (GTextField)GetChildAt(4);
		}
	}

	public class AdButton2: GButton
	{
		public Controller status;
		public GLoader bg;
		public GGroup titleGroup;
		public GTextField tipsLabel;
		/// <summary>
		/// Only the URL and resource name differ from AdButton1; the same four indices must hold in
		/// this item too.
		/// </summary>
		public const string URL = "ui://1urp4ybgrj3j3";

		public static AdButton2 CreateInstance()
		{
			return (AdButton2)UIPackage.CreateObject("ButtonUI", "AdButton2");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			titleGroup = (GGroup)GetChildAt(3);
			tipsLabel = (GTextField)GetChildAt(4);
		}
	}

	public class CloseButton: GButton
	{
		public GImage closeIcon;
		public const string URL = "ui://1urp4ybglb8ha66";

		public static CloseButton CreateInstance()
		{
			return (CloseButton)UIPackage.CreateObject("ButtonUI", "CloseButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeIcon = (GImage)GetChildAt(0);
		}
	}

	public class DoubleUpButton: GButton
	{
		public Controller status;
		public GLoader bg;
		public GTextField title1;
		public const string URL = "ui://1urp4ybgrj3j2";

		public static DoubleUpButton CreateInstance()
		{
			return (DoubleUpButton)UIPackage.CreateObject("ButtonUI", "DoubleUpButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			// Child 1 stays unnamed and title1 comes from position 2; GastronomeHireButton binds
			// the same three positions from its own item.
			title1 = (GTextField)GetChildAt(2);
		}
	}

	public class FacebookLoginButton: GButton
	{
		/// <summary>
		/// bg is a GImage here, unlike the GLoader backgrounds of most buttons in this file, so the
		/// first child of this item must be a plain image.
		/// </summary>
		public GImage bg;
		public GGroup titleGroup;
		public const string URL = "ui://1urp4ybg9d3ftadivo";

		public static FacebookLoginButton CreateInstance()
		{
			return (FacebookLoginButton)UIPackage.CreateObject("ButtonUI", "FacebookLoginButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			titleGroup = (GGroup)GetChildAt(3);
		}
	}

	public class GastronomeButton: GButton
	{
		public Controller bgColorStatus;
		public GLoader bg;
		public IconMaskNode iconNode;
		public const string URL = "ui://1urp4ybgl6xw2";

		public static GastronomeButton CreateInstance()
		{
			return (GastronomeButton)UIPackage.CreateObject("ButtonUI", "GastronomeButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bgColorStatus = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			// Typed as IconMaskNode, which works only because BindAll also registers
			// IconMaskNode's URL; without that, the child is built as a plain component and this
			// cast throws.
			iconNode = (IconMaskNode)GetChildAt(1);
		}
	}

	public class GastronomeHireButton: GButton
	{
		public Controller status;
		public GLoader bg;
		public GTextField title1;
		public const string URL = "ui://1urp4ybgtxbttadiw3";

		public static GastronomeHireButton CreateInstance()
		{
			return (GastronomeHireButton)UIPackage.CreateObject("ButtonUI", "GastronomeHireButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			title1 = (GTextField)GetChildAt(2);
		}
	}

	public class GemCostButton: GButton
	{
		public Controller countColorStatus;
		public GImage bg;
		public GGroup countGroup;
		public const string URL = "ui://1urp4ybgrj3j4";

		public static GemCostButton CreateInstance()
		{
			return (GemCostButton)UIPackage.CreateObject("ButtonUI", "GemCostButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// GemCostButton1 reads the identical controller and child positions, but from a
			// separate item; the two classes share no state.
			countColorStatus = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			countGroup = (GGroup)GetChildAt(3);
		}
	}

	public class GemCostButton1: GButton
	{
		public Controller countColorStatus;
		public GImage bg;
		public GGroup countGroup;
		public const string URL = "ui://1urp4ybgkpoytadivx";

		public static GemCostButton1 CreateInstance()
		{
			return (GemCostButton1)UIPackage.CreateObject("ButtonUI", "GemCostButton1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			countColorStatus = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			countGroup = (GGroup)GetChildAt(3);
		}
	}

	public class GetButton: GButton
	{
		public GLoader bg;
		public const string URL = "ui://1urp4ybgitwmtadiw7";

		public static GetButton CreateInstance()
		{
			return (GetButton)UIPackage.CreateObject("ButtonUI", "GetButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GLoader)GetChildAt(0);
		}
	}

	public class HireButton: GButton
	{
		public Controller colorStatus;
		public GLoader bg;
		public const string URL = "ui://1urp4ybgqs2wtadiw2";

		public static HireButton CreateInstance()
		{
			return (HireButton)UIPackage.CreateObject("ButtonUI", "HireButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			colorStatus = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
		}
	}

	public class IconMaskNode: GComponent
	{
		public Controller iconStatus;
		public GLoader iconNode;
		public const string URL = "ui://1urp4ybgbq8atadivt";

		public static IconMaskNode CreateInstance()
		{
			return (IconMaskNode)UIPackage.CreateObject("ButtonUI", "IconMaskNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Besides CreateInstance, this class is also built as the icon child of
			// GastronomeButton, so its bindings run in both cases.
			iconStatus = GetControllerAt(0);
			iconNode = (GLoader)GetChildAt(0);
		}
	}

	public class InvitingButton: GButton
	{
		public GComponent bgNode;
		public GTextField titleLabel1;
		public GGroup titleGroup;
		public const string URL = "ui://1urp4ybgzgq0tadivm";

		public static InvitingButton CreateInstance()
		{
			return (InvitingButton)UIPackage.CreateObject("ButtonUI", "InvitingButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The background is a nested component, and the group sits at position 4, after two
			// unnamed children.
			bgNode = (GComponent)GetChildAt(0);
			titleLabel1 = (GTextField)GetChildAt(1);
			titleGroup = (GGroup)GetChildAt(4);
		}
	}

	public class LikeButton: GButton
	{
		public GComponent bgNode;
		public GImage gemIcon;
		public GTextField gemCountLabel;
		public GGroup gemGroup;
		public const string URL = "ui://1urp4ybgbq8atadivv";

		public static LikeButton CreateInstance()
		{
			return (LikeButton)UIPackage.CreateObject("ButtonUI", "LikeButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 1 is skipped. The gem icon, its count label and the group holding them follow
			// at 2, 3 and 4.
			bgNode = (GComponent)GetChildAt(0);
			gemIcon = (GImage)GetChildAt(2);
			gemCountLabel = (GTextField)GetChildAt(3);
			gemGroup = (GGroup)GetChildAt(4);
		}
	}

	public class LockButton: GButton
	{
		public Controller levelStatus;
		public GImage bg;
		public GTextField levelLabel;
		public const string URL = "ui://1urp4ybgkpoytadivy";

		public static LockButton CreateInstance()
		{
			return (LockButton)UIPackage.CreateObject("ButtonUI", "LockButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			levelStatus = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			// The level text comes from child 3, with children 1 and 2 left unnamed.
			levelLabel = (GTextField)GetChildAt(3);
		}
	}

	public class OrangeButton1: GButton
	{
		public GImage bg;
		public const string URL = "ui://1urp4ybgl6xwtadiv6";

		public static OrangeButton1 CreateInstance()
		{
			return (OrangeButton1)UIPackage.CreateObject("ButtonUI", "OrangeButton1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
		}
	}

	public class TapButton: GButton
	{
		public Controller tapColorStatus;
		public GLoader bg;
		public const string URL = "ui://1urp4ybgpvl9tadivg";

		public static TapButton CreateInstance()
		{
			return (TapButton)UIPackage.CreateObject("ButtonUI", "TapButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Unlike the other buttons here, the named controller is the second one; controller 0
			// is bound to no field.
			tapColorStatus = GetControllerAt(1);
			bg = (GLoader)GetChildAt(0);
		}
	}

	public class TripleUPButton: GButton
	{
		public Controller countColorStatus;
		public GImage bg;
		public GTextField countLabel;
		public GGroup gemGroup;
		public GGroup titleGroup;
		public const string URL = "ui://1urp4ybgrj3jtadivj";

		public static TripleUPButton CreateInstance()
		{
			return (TripleUPButton)UIPackage.CreateObject("ButtonUI", "TripleUPButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Five slots are read: the background, the count label, and two groups at 4 and 5;
			// children 1 and 2 are unnamed.
			countColorStatus = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			countLabel = (GTextField)GetChildAt(3);
			gemGroup = (GGroup)GetChildAt(4);
			titleGroup = (GGroup)GetChildAt(5);
		}
	}

	public class ButtonUIBinder
	{
		public static void BindAll()
		{
			// Every URL here is distinct, so no call overrides another. A class added to this file
			// needs its own line here, or its CreateInstance cast will throw.
			UIObjectFactory.SetPackageItemExtension(FacebookLoginButton.URL, typeof(FacebookLoginButton));
			UIObjectFactory.SetPackageItemExtension(IconMaskNode.URL, typeof(IconMaskNode));
			UIObjectFactory.SetPackageItemExtension(LikeButton.URL, typeof(LikeButton));
			UIObjectFactory.SetPackageItemExtension(GetButton.URL, typeof(GetButton));
			UIObjectFactory.SetPackageItemExtension(GemCostButton1.URL, typeof(GemCostButton1));
			UIObjectFactory.SetPackageItemExtension(LockButton.URL, typeof(LockButton));
			UIObjectFactory.SetPackageItemExtension(GastronomeButton.URL, typeof(GastronomeButton));
			UIObjectFactory.SetPackageItemExtension(OrangeButton1.URL, typeof(OrangeButton1));
			UIObjectFactory.SetPackageItemExtension(AdButton1.URL, typeof(AdButton1));
			UIObjectFactory.SetPackageItemExtension(CloseButton.URL, typeof(CloseButton));
			UIObjectFactory.SetPackageItemExtension(TapButton.URL, typeof(TapButton));
			UIObjectFactory.SetPackageItemExtension(HireButton.URL, typeof(HireButton));
			UIObjectFactory.SetPackageItemExtension(DoubleUpButton.URL, typeof(DoubleUpButton));
			UIObjectFactory.SetPackageItemExtension(AdButton2.URL, typeof(AdButton2));
			UIObjectFactory.SetPackageItemExtension(GemCostButton.URL, typeof(GemCostButton));
			UIObjectFactory.SetPackageItemExtension(TripleUPButton.URL, typeof(TripleUPButton));
			UIObjectFactory.SetPackageItemExtension(GastronomeHireButton.URL, typeof(GastronomeHireButton));
			UIObjectFactory.SetPackageItemExtension(InvitingButton.URL, typeof(InvitingButton));
		}
	}
}
