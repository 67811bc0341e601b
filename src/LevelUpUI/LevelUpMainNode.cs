/*
 * Fills the level-up panel. reload gathers a level's rewards into parallel key and count lists,
 * which the list renderer turns into cells, and sets a four-milestone progress bar from the gem
 * stages around the level. OnInit must run before reload, since it creates those lists, sets the
 * renderer and collects the bar's four reward nodes. PlayAni starts a spine effect and
 * levelNodeAni, whose showRewardAni hook staggers the cell animations and ends with tapCloseAni.
 * claimReward hands the stage rewards kept by the last reload to the shared main data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace LevelUpUI
{
    public class LevelUpMainNode : GComponent
    {
		public const string URL = "ui://i9ryl1xmpvl91";

        #region Define and init
        private LevelUpConfig _config;

        private bool _playAni;
        private List<LevelBarRewardNode> _rewardNodes = new List<LevelBarRewardNode>();

        private List<string> _rewardKeys;
        private List<double> _rewardCounts;
        private List<ObjectKeyCount> _rewardList;

        public bool existGem;
        public bool existGold;

        public Controller aniStatus;

        public GGraph bg;

        public GLabel titleNode;

        public GTextField rewardTipsLabel;

        public GList rewardList;

        public LevelBarNode rewardBarNode;

        public GTextField tapLabel;

        public LevelTitleNode levelNode;

        public GButton closeButton;

        public GGraph saNode;

        public Transition levelNodeAni;

        public Transition tapCloseAni;

		public static LevelUpMainNode CreateInstance()
		{
			return (LevelUpMainNode)UIPackage.CreateObject("LevelUpUI", "LevelUpMainNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			aniStatus = this.GetControllerAt(0);
			bg = (GGraph)this.GetChildAt(0);
			titleNode = (GLabel)this.GetChildAt(1);
			rewardTipsLabel = (GTextField)this.GetChildAt(2);
			rewardList = (GList)this.GetChildAt(3);
			rewardBarNode = (LevelBarNode)this.GetChildAt(4);
			tapLabel = (GTextField)this.GetChildAt(5);
			levelNode = (LevelTitleNode)this.GetChildAt(6);
			closeButton = (GButton)this.GetChildAt(7);
			saNode = (GGraph)this.GetChildAt(8);
			levelNodeAni = this.GetTransitionAt(0);
			tapCloseAni = this.GetTransitionAt(1);
		}

        public void OnInit()
        {
            this.rewardList.itemRenderer = this.RewardListRenderer;
            // reload only appends to these lists, so entries from an earlier reload stay until
            // OnInit creates them anew.
            _rewardKeys = new List<string>();
            _rewardCounts = new List<double>();

            _rewardNodes.Clear();
            _rewardNodes.Add(rewardBarNode.rewardNode1);
            _rewardNodes.Add(rewardBarNode.rewardNode2);
            _rewardNodes.Add(rewardBarNode.rewardNode3);
            _rewardNodes.Add(rewardBarNode.rewardNode4);
            // When levelNodeAni reaches its "showRewardAni" hook, the cell animations start.
            this.levelNodeAni.SetHook("showRewardAni", showRewardAniEvent);
        }

        public void claimReward()
        {
            // _rewardList is set only when the level has a stage config; until then there is
            // nothing to claim.
            if(_rewardList == null) return;
            EducationUI.EducationNode.Instance.mainData.claimReward(_rewardList, false);
        }

        #endregion

        public void reload(int level, bool playAni)
        {
            _playAni = playAni;
            this.levelNode.userLevelLabel.text = level.ToString();
            _config = DataHandler<UserDataHandler>.Instance.levelUpConfigs[level];
            foreach (var kv in _config.rewards)
            {
                _rewardKeys.Add(kv.Key);
                _rewardCounts.Add(kv.Value);
            }
            // Circle and plate rewards are added only when their differences are positive.
            var circleDiff = EducationUI.EducationNode.Instance.mainData.getPrevCircleDiff(level);
            if (circleDiff > 0)
            {
                _rewardKeys.Add("circle");
                _rewardCounts.Add(circleDiff);
            }
            var plateDiff = EducationUI.EducationNode.Instance.mainData.getPlatePrevCountDiff(level);
            if (plateDiff > 0)
            {
                _rewardKeys.Add("plate");
                _rewardCounts.Add(plateDiff);
            }

            this.existGem = false;
            this.existGold = false;
            var stageConfigs = DataHandler<UserDataHandler>.Instance.levelUpStageConfigList;
            var stageConfig = stageConfigs.Find(x => x.level == level);
            if (stageConfig != null)
            {
                foreach (var objectKeyCount in stageConfig.rewards)
                {
                    this._rewardKeys.Add(objectKeyCount.Key);
                    this._rewardCounts.Add(objectKeyCount.Count);
                    // existGold and existGem reflect only the stage rewards, not the level config
                    // rewards above.
                    if(objectKeyCount.Key == "resourceGold") this.existGold = true;
                    if (objectKeyCount.Key == "resourceGem") this.existGem = true;
                }
                _rewardList = stageConfig.rewards;
            }


            // Setting numItems has the list call RewardListRenderer for each index, so both lists
            // must be filled first.
            this.rewardList.numItems = this._rewardKeys.Count;
            this.rewardTipsLabel.visible = this._rewardKeys.Count > 0;

            // Gem stages plus the level-1 stage, sorted by level, form the milestones shown on the
            // bar.
            var gemConfigs = stageConfigs.FindAll(x => x.existGem == true);
            gemConfigs.Add(stageConfigs.Find(x => x.level == 1));
            gemConfigs.Sort((x, y) =>
            {
                return x.level.CompareTo(y.level);
            });
            List<LevelUpStageConfig> configs = new List<LevelUpStageConfig>();
            bool hadSetConfig = false;
            bool isReverse = false;
            var index = 0;
            // Windows of four milestones start at 0, 3, 6 and so on, sharing end points; the first
            // one that holds the level is taken. Once no further window fits, the last four are
            // used. E.g. levels [1,5,10,15,20,25,30]: level 12 takes [1,5,10,15], and level 22 or
            // 35 takes [15,20,25,30]. Four entries are read per window, so at least four
            // milestones are expected.
            while (!hadSetConfig)
            {
                var startIndex = index;
                var endIndex = index + 3;
                var startConfig = ListConvert.objectValue(gemConfigs, startIndex);
                var endConfig = ListConvert.objectValue(gemConfigs, endIndex);
                if ((level >= startConfig.level && level <= endConfig.level) || isReverse)
                {
                    for (int i = startIndex; i <= endIndex; i++)
                    {
                        configs.Add(ListConvert.objectValue(gemConfigs, i));
                    }
                    hadSetConfig = true;
                }
                index = endIndex;
                if (index + 3 >= gemConfigs.Count - 1)
                {
                    index = gemConfigs.Count - 4;
                    isReverse = true;
                }
            }
            index = 0;
            var completeCount = 0;
            // A level-1 milestone always counts as reached and has its icon hidden; any other
            // milestone shows status 1 once the level reaches it.
            foreach (var rewardNode in _rewardNodes)
            {
                var config = ListConvert.objectValue(configs, index);
                if (config.level == 1)
                {
                    rewardNode.rewardLabel.text = string.Format(Common.LocalizedStringForKey("Lv.{0}"), config.level);
                    rewardNode.rewardNode.getStatus.selectedIndex = 0;
                    rewardNode.rewardNode.iconNode.visible = false;
                    completeCount += 1;
                    index += 1;
                    continue;
                }
                rewardNode.rewardNode.iconNode.visible = true;
                rewardNode.rewardLabel.text = string.Format(Common.LocalizedStringForKey("Lv.{0}"), config.level);
                if (config.level <= level)
                {
                    rewardNode.rewardNode.getStatus.selectedIndex = 1;
                    completeCount += 1;
                }
                else
                {
                    rewardNode.rewardNode.getStatus.selectedIndex = 0;
                }
                index += 1;
            }
            var value = 0f;
            // The bar value is a base for the number of milestones reached plus the progress
            // toward the next one. E.g. window [1,5,10,15] at level 7: 2 reached, (7-5)/(10-5)*20
            // = 8, total 48. At level 3: 1 reached, (3-1)/(5-1)*10 = 5, total 15. Any other count,
            // including all four, gives 100.
            if (completeCount == 1)
            {
                var levelsGained = level - configs[0].level;
                var stepLevels = configs[1].level - configs[0].level;
                var stepValue = (float)levelsGained / (float)stepLevels * 10;
                value = 0 + 10 + stepValue;
            }
            else if (completeCount == 2)
            {
                var levelsGained = level - configs[1].level;
                var stepLevels = configs[2].level - configs[1].level;
                var stepValue = (float)levelsGained / (float)stepLevels * 20;
                value = 0 + 40 + stepValue;

            }
            else if (completeCount == 3)
            {
                var levelsGained = level - configs[2].level;
                var stepLevels = configs[3].level - configs[2].level;
                var stepValue = (float)levelsGained / (float)stepLevels * 20;
                value = 0 + 75 + stepValue;
            }
            else
            {
                value = 100;
            }

            this.rewardBarNode.bgBar.value = value;
        }


        private void RewardListRenderer(int index, GObject obj)
        {

            var key = this._rewardKeys[index];
            var count = this._rewardCounts[index];
            var item = (obj as RewardCellNode);
            // Gem counts show as plain numbers and gold through toMPString. Other keys use the
            // normal cell, where plate and circle pick their icon pages and any other key keeps
            // the page it already has.
            if (key == "resourceGem")
            {
                item.status.selectedPage = "resource";
                item.resourceNode.iconStatus.selectedPage = "gem";
                item.resourceNode.countLabel.text = string.Format("+{0}", count);
            }
            else if (key == "resourceGold")
            {
                item.status.selectedPage = "resource";
                item.resourceNode.iconStatus.selectedPage = "gold";
                item.resourceNode.countLabel.text = string.Format("+{0}", ObjectConvert.toMPString(count));
            }
            else
            {
                item.status.selectedPage = "normal";
                var node = item.normalNode as CommonUI.LevelRewardNode;
                if (key == "plate")
                {
                    node.iconStatus.selectedIndex = 1; 
                }
                else if (key == "circle")
                {
                    node.iconStatus.selectedIndex = 0;
                }
                node.CornerStatus.selectedIndex = 1;
                node.countLabel.text = string.Format("+{0}", count);
            }
            // Page 1 is chosen when reload was asked to play the animation.
            item.aniStatus.selectedIndex = this._playAni ? 1 : 0;
        }

        public void PlayAni()
        {
            var sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_410", 2, this.saNode);
            sa.setAnimation("ui1", false, 0, 0);
            this.levelNodeAni.Play();
        }

        void showRewardAniEvent()
        {
            // Each cell starts 7/30 of a second after the one before, e.g. the third cell at
            // 14/30.
            float interver = 7f / 30f;
            var frameTime = 0f;
            int i = 1;
            int count = rewardList.numItems;
            foreach (var gObject in this.rewardList.GetChildren())
            {
                var item = gObject as RewardCellNode;
                // Only the last cell's completion plays tapCloseAni, so an empty list never plays
                // it.
                if (i == count)
                {
                    item.ani.Play(1, frameTime, () =>{
                        tapCloseAni.Play();
                    });
                }
                else {
                    item.ani.Play(1, frameTime);
                }
                frameTime += interver;
                i++;
            }
        }
    }
}
