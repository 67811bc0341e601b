/*
 * Invitation description row with images and text fields alternating at children 0–3: background,
 * number text, icon, value text.
 */
using FairyGUI;

namespace ShopUI
{
    public class InvitationDescNode : GComponent
    {
		public GImage bg;
		public GTextField numberLabel;
		public GImage icon;
		public GTextField valueLabel;
		public const string URL = "ui://5l51tv0dtxbtf";

		public static InvitationDescNode CreateInstance()
		{
			return (InvitationDescNode)UIPackage.CreateObject("ShopUI", "InvitationDescNode");
		}
		
		/// <summary>
		/// Each cast must match the type at that index in the package, or construction throws an
		/// InvalidCastException.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
			numberLabel = (GTextField)GetChildAt(1);
			icon = (GImage)GetChildAt(2);
			valueLabel = (GTextField)GetChildAt(3);
		}
	}
}
