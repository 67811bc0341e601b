/*
 * Shows a food's name, level, price and popularity after a merge, with an optional merge animation
 * and a screenshot-share reward. reload fills the data and selects the controller page.
 * PlayAniEvent then starts a Spine path animation and the showAni transition; while _playing is
 * set, OnUpdate pins the two merge food loaders to bones of that animation. The transition's
 * "mergeEvent" hook hides the loaders and spawns the effect animations. The share button captures
 * this component, shares the image and grants gems at most once per reload.
 */
using FairyGUI;
using System;
using UnityEngine;
using EducationUI;
using Spine;
using Spine.Unity;

namespace MergeFoodUI
{
	public class MergeFoodMainNode : GComponent
	{
		#region variables

		private SkeletonAnimation _pathSa;
		private SkeletonAnimation _turnedSa;
		private SkeletonAnimation _effectSa;
		private SkeletonAnimation _effectUpSa;
		private SkeletonAnimation _fireworksSa;

		private Bone _foodBone1;
		private Bone _foodBone2;
		/// <summary>
		/// Gates OnUpdate; set by PlayAniEvent and cleared by reload.
		/// </summary>
		private bool _playing = false;
		/// <summary>
		/// Checked by shareBtnEvent; reload sets it to the opposite of playAni.
		/// </summary>
		public bool CanShare = false;

		private PlayCompleteCallback _onComplete;
		/// <summary>
		/// Set once the share reward is paid, so repeated shares add no more gems; reload clears
		/// it.
		/// </summary>
		public bool GetRewardStatus = false;

		public Controller aniStatus;
		public GGraph bg;
		public GLabel titleNode;
		public GGraph mergeTurnedSaNode;
		public GLoader foodIcon;
		public GTextField foodNameLabel;
		public FoodLevelNode levelNode;
		public NextFoodNode nextNode;
		public FoodAttributeNode popularityNode;
		public FoodAttributeNode priceNode;
		public GButton closeButton;
		public FacebookShareBtn shareBtn;
		public GTextField tapLabel;
		public GLoader mergeFood1;
		public GLoader mergeFood2;
		public GGraph mergePathSaNode;
		public GGraph mergeEffectSaNode;
		public GGraph mergeFireworksSaNode;
		public GGraph mergeEffectSaUpNode;
		public Transition showAni;
		public const string URL = "ui://i3j9afomowqk1";

		#endregion

		#region Interface

		//Constructor, do not move
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			shareBtn.onClick.Add(shareBtnEvent);
			// Hook names must match the labels in the transition, or these handlers never run.
			showAni.SetHook("mergeEvent", MergeEvent);
			showAni.SetHook("wenanEvent", WenanEvent);
			// The button shows the same count that GetShareReward later adds as gems.
			shareBtn.gemLabel.text = $"+ {DataHandler<FacebookAdditionDataHandler>.Instance.FoodShareObjectKeyCount.Count}";
			shareBtn.visible = !DataHandler<GuideDataHandler>.Instance.IsGuiding;
		}

		public void reload(int foodId, bool playAni = false)
		{
			GetRewardStatus = false;
			CanShare = !playAni;
			// Page 1 is the animated layout and page 0 the static one.
			aniStatus.selectedIndex = playAni ? 1 : 0;
			var mainData = EducationNode.Instance.mainData;
			var data = mainData.getFoodUIData(foodId);

			//起始食物为0则startFoodId=foodId
			var startFoodId = foodId-1;
			if (startFoodId <= 0)
			{
				startFoodId = foodId;
			}

			var startData = mainData.getFoodUIData(startFoodId);

			mergeFood1.url = startData.objectConfig.FullUrl;
			mergeFood2.url = startData.objectConfig.FullUrl;
			// The inputs stay hidden until PlayAniEvent shows them.
			mergeFood1.visible = false;
			mergeFood2.visible = false;

			//显示数据
			foodNameLabel.text = data.name;
			levelNode.levelLabel.text = foodId.ToString();
			priceNode.bar.value = data.priceValue;
			popularityNode.bar.value = data.popularityValue;
			foodIcon.url = data.objectConfig.FullUrl;
			_playing = false;
		}

		//play动画
		public void PlayAniEvent(PlayCompleteCallback onComplete)
		{
			// The callback is stored and passed to showAni.Play, so it runs when the transition
			// finishes.
			_onComplete = onComplete;
			_playing = true;
			_pathSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_409", 2f,
				mergePathSaNode, false);
			_pathSa.setAnimation("ui1", false, 0);
			mergeFood1.visible = true;
			mergeFood2.visible = true;
			// The transition drives the hooks: MergeEvent fires from its "mergeEvent" label.
			showAni.Play(_onComplete);
			TapticEngine.TriggerError();
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
			if (!_playing)
			{
				return;
			}
			// Bones are looked up on the first playing frame and then cached in the fields.
			if (_foodBone1 == null)
			{
				_foodBone1 = _pathSa.getBoneByName("food1");
			}
			if (_foodBone2 == null)
			{
				_foodBone2 = _pathSa.getBoneByName("food2");
			}

			// Only visible loaders follow their bone, so once MergeEvent hides them they stop
			// tracking.
			if (mergeFood1.visible)
			{
				// Converts the bone's position into coordinates for the animation's graph, then
				// places the loader there.
				var bonePosition1 = _pathSa.getBonePosition(_pathSa.graph, _foodBone1);
				mergeFood1.xy = bonePosition1;
			}
			if (mergeFood2.visible)
			{
				var bonePosition2 = _pathSa.getBonePosition(_pathSa.graph, _foodBone2);
				mergeFood2.xy = bonePosition2;
			}
		}

		private void MergeEvent()
		{
			//可以显示上级食物图片
			mergeFood1.visible = false;
			mergeFood2.visible = false;

			_turnedSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_411", 2f,
				mergeTurnedSaNode, false);
			// The turned and up effects loop (true); the two effects below play once (false).
			_turnedSa.setAnimation("ui2", true, 0);

			_effectUpSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_411", 2f,
				mergeEffectSaUpNode, false);
			_effectUpSa.setAnimation("ui3", true, 0);

			_effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_403", 2f,
				mergeEffectSaNode, false);
			_effectSa.setAnimation("ui2", false, 0);
			_fireworksSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_410", 2f,
				mergeFireworksSaNode, false);
			_fireworksSa.setAnimation("ui1", false, 0);
		}

		private void WenanEvent()
		{
		}

		private void shareBtnEvent()
		{
			// Shares are ignored until CanShare is true.
			if (!CanShare)
			{
				return;
			}

			var chapterUrl = this;
			// Captures this component; in the callback the image is shared, the texture destroyed
			// and the reward granted.
			ShareScreenshotsTextHelper.Screenshots(chapterUrl, texture2D =>
			{
				GameLib.ShareUtil.ShareImage(Common.LocalizedStringForKey("ShareImageTitle", true), Common.LocalizedStringForKey("ShareImageMessage", true), texture2D);
				UnityEngine.Object.Destroy(texture2D);
				texture2D = null;
				Common.Log("ShareScreenshotsTextHelper 截图成功");
				GetShareReward();
			});
		}

		private void GetShareReward()
		{
			// Returns early after the first payout, so each reload grants the reward at most once.
			if (GetRewardStatus)
			{
				return;
			}

			GetRewardStatus = true;
			EducationNode.Instance.mainData.addGem(DataHandler<FacebookAdditionDataHandler>.Instance.FoodShareObjectKeyCount.Count);
			// Hides the reward badge after payment.
			shareBtn.rewardGroup.visible = false;
		}
		#endregion

		public static MergeFoodMainNode CreateInstance()
		{
			return (MergeFoodMainNode)UIPackage.CreateObject("MergeFoodUI", "MergeFoodMainNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Binds the controller and children by index in the package layout; the casts assume
			// that order.
			aniStatus = GetControllerAt(0);
			bg = (GGraph)GetChildAt(0);
			titleNode = (GLabel)GetChildAt(1);
			mergeTurnedSaNode = (GGraph)GetChildAt(2);
			foodIcon = (GLoader)GetChildAt(3);
			foodNameLabel = (GTextField)GetChildAt(4);
			levelNode = (FoodLevelNode)GetChildAt(5);
			nextNode = (NextFoodNode)GetChildAt(6);
			popularityNode = (FoodAttributeNode)GetChildAt(7);
			priceNode = (FoodAttributeNode)GetChildAt(8);
			closeButton = (GButton)GetChildAt(9);
			shareBtn = (FacebookShareBtn)GetChildAt(10);
			tapLabel = (GTextField)GetChildAt(11);
			mergeFood1 = (GLoader)GetChildAt(12);
			mergeFood2 = (GLoader)GetChildAt(13);
			mergePathSaNode = (GGraph)GetChildAt(14);
			mergeEffectSaNode = (GGraph)GetChildAt(15);
			mergeFireworksSaNode = (GGraph)GetChildAt(16);
			mergeEffectSaUpNode = (GGraph)GetChildAt(17);
			showAni = GetTransitionAt(0);
		}
	}
}
