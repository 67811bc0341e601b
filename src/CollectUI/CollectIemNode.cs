/*
 * Binds the parts of one collection item by child order: the controller whose lock, got and get
 * pages CollectCommonNode selects, a background, the food icon, its id label, and the reward's
 * icon and count.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace CollectUI
{
	public class CollectIemNode: GComponent
	{
		public Controller status;
		public GImage bg;
		public GLoader icon;
		public GTextField levelLabel;
		public GLoader rewardIcon;
		public GTextField countLabel;
		public const string URL = "ui://ahxreagfpvl93";

		public static CollectIemNode CreateInstance()
		{
			return (CollectIemNode)UIPackage.CreateObject("CollectUI", "CollectIemNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			icon = (GLoader)GetChildAt(1);
			levelLabel = (GTextField)GetChildAt(2);
			rewardIcon = (GLoader)GetChildAt(3);
			countLabel = (GTextField)GetChildAt(4);
		}
	}
}
