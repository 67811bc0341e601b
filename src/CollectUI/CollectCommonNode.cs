/*
 * One section of a collection window: a title and a grid list with one item per food id from 1 to
 * the event's MaxFoodId, five to a row. reloadView must run before the list renders, since the
 * renderer reads the stored event data. Each item shows lock, got or get depending on whether its
 * id is unlocked and its reward claimed. Clicking an item on "get" claims its reward through
 * EducationNode's main data, marks the window, and redraws only that item.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using EducationUI;

namespace CollectUI
{
	public class CollectCommonNode: GComponent
	{
		private const float TitleH = 170;
		private const float ItemH = 246;
		private const int RowCount = 5;

		private EventData _eventData;
		private CollectWindow _window;

		public CollectTitleNode titleNode;
		public GList list;
		public const string URL = "ui://ahxreagfpvl94";

		public override void ConstructFromResource()
		{
			// base.ConstructFromResource must come first: it fills titleNode and list through
			// ConstructFromXML.
			base.ConstructFromResource();
			list.itemRenderer = itemRenderer;
			list.onClickItem.Add(onClickItem);
		}

		public void reloadView(EventData eventData, CollectWindow window)
		{
			_eventData = eventData;
			_window = window;
			titleNode.titleLabel.text = eventData.uiData.name;

			int count = eventData.config.MaxFoodId;
			// Rows round up so a partial row still gets its height: 12 foods give 3 rows, a list
			// of 738 and a node of 908.
			int rows = Mathf.CeilToInt((float)count / RowCount);
			list.SetSize(list.width, rows * ItemH);
			SetSize(width, TitleH + rows * ItemH);
			list.numItems = count;
		}

		private void itemRenderer(int index, GObject obj)
		{
			CollectIemNode node = (CollectIemNode)obj;
			int id = index + 1;
			node.data = id;

			EducationData mainData = EducationNode.Instance.mainData;
			// Ids up to the event's current food id count as unlocked.
			bool isUnlock = id <= _eventData.currentFoodId;
			ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_eventData.foodKey + id);
			// A locked item, or one whose config key is missing, shows no icon.
			node.icon.url = isUnlock && config != null ? config.FullUrl : string.Empty;
			node.levelLabel.text = id.ToString();

			ObjectKeyCount reward = mainData.getFoodCollectReward(_eventData.foodKey, id);
			node.rewardIcon.url = reward != null ? reward.ObjectConfig.FullUrl : string.Empty;
			node.countLabel.text = reward != null ? ObjectConvert.toMPString(reward.Count) : string.Empty;

			if (!isUnlock)
			{
				node.status.selectedPage = "lock";
			}
			else if (mainData.hasClaimFoodCollectReward(_eventData.foodKey, id))
			{
				node.status.selectedPage = "got";
			}
			else
			{
				node.status.selectedPage = "get";
			}
		}

		private void onClickItem(EventContext context)
		{
			CollectIemNode node = context.data as CollectIemNode;
			if (node == null || node.status.selectedPage != "get")
			{
				return;
			}

			// The item stores its id, so the list index to redraw is id - 1.
			int id = (int)node.data;
			if (EducationNode.Instance.mainData.claimFoodCollectReward(_eventData.config.Key, _eventData.foodKey, id))
			{
				_window.hasClaim = true;
			}
			// The item is redrawn whether or not the claim succeeded, so its page matches the main
			// data again.
			itemRenderer(id - 1, node);
		}

		public static CollectCommonNode CreateInstance()
		{
			return (CollectCommonNode)UIPackage.CreateObject("CollectUI", "CollectCommonNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			titleNode = (CollectTitleNode)GetChildAt(0);
			list = (GList)GetChildAt(1);
		}
	}
}
