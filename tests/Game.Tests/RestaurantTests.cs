/*
 * Plays the restaurant after the tutorial by driving its controls and frames directly: quick-buys,
 * drops of dishes on plates, the table or the bin, taps and windows. The checks read plate
 * contents, food records, gold, labels, notices and unlocks. On, PlateXY and Notice read the state
 * by plate number or from the newest notice. Pair and MergeUntil play on by themselves until a
 * condition holds, merging any two equal resting dishes and buying more when none match. Most
 * tests run frames after an action so that queued results, windows and moves settle before they
 * assert.
 */
using System.Linq;
using EducationUI;
using FairyGUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The restaurant loop played past the tutorial: quick-buy, production, drags, serving round the table, new dishes, levels.
    public class RestaurantTests
    {
        // Drop points in the cutting board's coordinates, where the dishes sit: on the table, and on the bin.
        static readonly Vector2 Table = new Vector2(300, -200), Bin = new Vector2(20, 500);

        /// <summary>
        /// Moves the node between drag start and drag end, so the drop is judged by where the node
        /// ends up; no frames run here.
        /// </summary>
        static void Drag(Food dish, Vector2 to)
        {
            dish.node.onDragStart.Call();
            dish.node.xy = to;
            dish.node.onDragEnd.Call();
        }

        /// <summary>
        /// The clicks come back to back, then 0.2 s lets the bought dishes settle on their plates.
        /// </summary>
        static void Buy(EducationNode node, int count)
        {
            for (int i = 0; i < count; i++)
                node.quickBuyButton.onClick.Call();
            Game.Run(0.2f);
        }

        /// <summary>
        /// Plates are counted from 1 here, so plate 1 is plates[0]; an empty plate gives null,
        /// which the asserts rely on.
        /// </summary>
        static Food On(EducationNode node, int plate)
        {
            return node.unitMgr.plates[plate - 1].food;
        }

        static Vector2 PlateXY(EducationNode node, int plate)
        {
            return node.unitMgr.plates[plate - 1].node.xy;
        }

        static string Notice()
        {
            // The last NoticeInformationNode among the root's children is the newest, so after
            // several notices this reads the latest title.
            return GRoot.inst.GetChildren().OfType<NoticeInformationNode>().Last().infoNode.titleLabel.text;
        }

        // Plays on as a player: closes the window on top, else merges two equal dishes, else buys two.
        static void MergeUntil(EducationNode node, System.Func<bool> done)
        {
            // Each pass takes one action and then runs 0.5 s. A window on top is closed first, so
            // the new-dish and level-up windows that merges open do not block the play.
            while (!done())
            {
                IPopupWindow window = SingletonData<PopupManager>.Instance.GetTopWindow();
                Food[] pair = Pair(node);
                if (window != null)
                    window.MainNode.GetChild("closeButton").onClick.Call();
                else if (pair != null)
                    Drag(pair[0], pair[1].plate.node.xy);
                else
                    Buy(node, 2);
                Game.Run(0.5f);
            }
        }

        static Food[] Pair(EducationNode node)
        {
            // Only resting dishes (status 2) count. With three dishes 1 and one dish 2, the first
            // group with two or more is the id 1 group.
            var dishes = node.unitMgr.foods.Where(f => f.foodStatus == 2).GroupBy(f => f.foodData.id).FirstOrDefault(g => g.Count() > 1);
            // Null when no id repeats, which makes MergeUntil buy two more.
            return dishes?.Take(2).ToArray();
        }

        [Fact]
        public void QuickBuyPutsTheDishOnAFreePlateForItsPrice()
        {
            EducationNode node = Game.StartPastTutorial();

            node.quickBuyButton.onClick.Call();
            Game.Run(0.5f);

            Food dish = On(node, 1);
            Assert.Equal(1, dish.foodData.id);
            Assert.Equal(dish.foodData.instanceId, node.unitMgr.plates[0].plateData.foodInstanceId);
            Assert.Equal(PlateXY(node, 1), dish.node.xy);
            Assert.Same(node.tableNode.cuttingBoardNode, dish.node.parent);
            // 100 gold less the first price of 22. Four buys cost 22 + 23.76 + 25.66 + 27.71 =
            // 99.13, as the next test relies on.
            Assert.Equal(78, node.mainData.getTotalGold, 3);
            Assert.Equal("$ 77", node.userLevelNode.totalGoldLabel.text);
            Assert.Equal("23", node.quickBuyButton.countLabel.text); // the next one costs 8 % more
        }

        [Fact]
        public void QuickBuyShowsTheGamesNoticeWithTooLittleGoldOrEveryPlateFull()
        {
            EducationNode node = Game.StartPastTutorial();
            Buy(node, 4); // 99.13 of the 100 gold, and the 4 plates of level 1

            node.quickBuyButton.onClick.Call();
            Assert.Equal("Not enough gold", Notice());
            Assert.Equal(1, node.quickBuyButton.canBuyStatus.selectedIndex);

            // Adding 100 gold gives 0.87 + 100 = 100.87, which covers the price, so now only the
            // four full plates stop the buy.
            node.mainData.addGold(100);
            node.quickBuyButton.onClick.Call();
            Assert.Equal("All plates are full", Notice());
            Assert.Equal(4, node.unitMgr.foods.Length);
            Assert.Equal(100.87, node.mainData.getTotalGold, 2);
        }

        [Fact]
        public void DishesComeByThemselvesAndQueuedRewardsLandOnceAPlateIsFree()
        {
            EducationNode node = Game.StartPastTutorial();

            // In 10 s the game makes a dish on its own and puts it on the first free plate,
            // covered.
            Game.Run(10);
            Food made = On(node, 1);
            Assert.Equal(FoodSource.Produce, made.foodData.source);
            Assert.Equal(1, made.foodStatus); // covered until tapped
            made.node.onClick.Call();
            Game.Run(1);
            Assert.Equal(2, made.foodStatus);

            // The three buys fill the other plates, so the food2 reward has no plate and waits as
            // the one produce entry.
            Buy(node, 3);
            node.mainData.claimReward(new ObjectKeyCount("food2", 1));
            Assert.Single(DataHandler<FoodDataHandler>.Instance.produceDatas);
            Assert.Equal(4, node.unitMgr.foods.Length);

            // Binning the dish on plate 2 frees that plate, and within 1.1 s the queued reward
            // lands there as dish 2, emptying the queue.
            Drag(On(node, 2), Bin);
            Game.Run(1.1f);
            Assert.Equal(2, On(node, 2).foodData.id);
            Assert.Empty(DataHandler<FoodDataHandler>.Instance.produceDatas);
        }

        [Fact]
        public void DraggingADishMovesSwapsMergesOrBinsIt()
        {
            EducationNode node = Game.StartPastTutorial();
            Buy(node, 3);
            Food first = On(node, 1);

            // A drop 30, 40 off plate 4 still counts as plate 4, and the dish snaps to the plate's
            // exact position.
            Drag(first, PlateXY(node, 4) + new Vector2(30, 40));
            Assert.Same(first, On(node, 4));
            Assert.Null(On(node, 1));
            Assert.Equal(PlateXY(node, 4), first.node.xy);

            // Plates 2 and 3 both hold a dish 1, so this merges them into one dish 2 on plate 3.
            // The two food records left are first's and the new dish's.
            Drag(On(node, 2), PlateXY(node, 3));
            Game.Run(0.5f);
            Assert.Null(On(node, 2));
            Assert.Equal(2, On(node, 3).foodData.id);
            Assert.Equal(2, DataHandler<FoodDataHandler>.Instance.foodDatas.Count);
            // The first dish 2 opens the new-dish window; it is closed so it does not cover the
            // next drags.
            Game.CloseWindows();

            // Dropping onto a plate that holds a different dish swaps the two, and the dish 2 goes
            // to plate 4's position.
            Drag(first, PlateXY(node, 3));
            Assert.Same(first, On(node, 3));
            Assert.Equal(2, On(node, 4).foodData.id);
            Assert.Equal(PlateXY(node, 4), On(node, 4).node.xy);

            Drag(first, new Vector2(340, 420)); // off the plates: back to its own
            Assert.Same(first, On(node, 3));

            // The bin removes the dish's record and node, leaving only the dish 2.
            Drag(first, Bin);
            Game.Run(0.1f);
            Assert.Null(On(node, 3));
            Assert.Single(DataHandler<FoodDataHandler>.Instance.foodDatas);
            Assert.Null(first.node);
        }

        [Fact]
        public void DishesSentRoundTheTableCircleAndPayEachRoundUpToTheWaitersAndComeBackOnTap()
        {
            EducationNode node = Game.StartPastTutorial();
            Buy(node, 3);
            double gold = node.mainData.getTotalGold;

            // With three dishes and two waiters, the first two go round the table (status 3). The
            // third gets a notice and stays resting on its plate.
            Drag(On(node, 1), Table);
            Drag(On(node, 2), Table);
            Drag(On(node, 3), Table);
            Assert.Equal("No free waiter", Notice());
            Assert.Equal(2, On(node, 3).foodStatus);
            Assert.Equal(3, On(node, 1).foodStatus);
            Game.Run(0.1f);
            Assert.Equal("2/2", node.tableNode.startNode.circleLabel.text);
            Assert.Equal("4/s", node.userLevelNode.outputGoldLabel.text);

            // 12 s: each dish (6 s a round at 300 px/s) goes all round the table and passes the pay side twice
            var circle = node.tableNode.GetChildren().OfType<FoodCircleNode>().First();
            var path = new System.Collections.Generic.List<Vector2>();
            for (int i = 0; i < 120; i++)
            {
                Game.Run(0.1f);
                path.Add(circle.xy);
            }
            Assert.Equal(new[] { 115f, 280f, 635f, 660f }, new[] { path.Min(p => p.x), path.Min(p => p.y), path.Max(p => p.x), path.Max(p => p.y) });
            // Two dishes times two passes of the pay side make 4 pays of 13.2 gold each.
            Assert.Equal(gold + 4 * 13.2, node.mainData.getTotalGold, 3);
            Assert.Equal("$ " + Mathf.FloorToInt((float)(gold + 4 * 13.2)), node.userLevelNode.totalGoldLabel.text);

            // Tapping a circling dish on its plate calls it back. One circle node stays, and the
            // count and the output both halve.
            On(node, 1).node.onClick.Call();
            Game.Run(0.5f);
            Assert.Equal(2, On(node, 1).foodStatus);
            Assert.Single(node.tableNode.GetChildren().OfType<FoodCircleNode>());
            Assert.Equal("1/2", node.tableNode.startNode.circleLabel.text);
            Assert.Equal("2/s", node.userLevelNode.outputGoldLabel.text);
        }

        [Fact]
        public void AFirstMadeDishOpensTheNewDishWindow()
        {
            EducationNode node = Game.StartPastTutorial();
            Buy(node, 4);

            // Merging two dishes 1 makes the first dish 2 ever, so its window opens and
            // currentMaxId rises to 2.
            Drag(On(node, 1), PlateXY(node, 2));
            Game.Run(0.5f);
            var window = Game.Top<MergeFoodWindow>();
            Assert.NotNull(window);
            Assert.Equal("Toast", window.mainNode.foodNameLabel.text);
            Assert.Equal("2", window.mainNode.levelNode.levelLabel.text);
            Assert.Equal(2, node.mainData.currentMaxId);
            Game.CloseWindows();

            Drag(On(node, 3), PlateXY(node, 4)); // a second Toast is not new
            Game.Run(0.5f);
            Assert.Null(SingletonData<PopupManager>.Instance.GetTopWindow());
        }

        [Fact]
        public void MergesGiveExpAndALevelUpOpensLevelUpWindowWithItsReward()
        {
            EducationNode node = Game.StartPastTutorial();
            Buy(node, 2);
            Drag(On(node, 1), PlateXY(node, 2));
            Game.Run(0.5f);
            Assert.Equal(2, node.mainData.userData.exp); // Toast's exp, of the 10 that level 1 needs
            // 2 of the 10 exp needed shows as 20 on the bar.
            Assert.Equal(20, node.userLevelNode.expBar.value);

            // Merges go on, windows closed between them, until the level-up window is on top; that
            // window is then left open for the checks.
            MergeUntil(node, () => Game.Top<LevelUpWindow>() != null);
            var window = Game.Top<LevelUpWindow>();
            Assert.Equal("2", window.mainNode.levelNode.userLevelLabel.text);
            Assert.Equal(2, node.mainData.userData.userLevel);
            Assert.Equal(60, node.mainData.getTotalGem); // level 2's reward: 10 gems
            window.mainNode.closeButton.onClick.Call();
            Game.Run(0.5f);
            Assert.Equal("2", node.userLevelNode.levelLabel.text);
            Assert.Equal("60", ((CommonUI.ResourceNode)node.gemResourceNode).titleLabel.text);
        }

        [Fact]
        public void LevelsAddPlatesAndWaitersAndSystemsUnlockByLevelAndByDish()
        {
            // the save of an older version: with a system this one no longer has, and 3 plates fewer than it has now
            Game.StartPastTutorial();
            // Setting a system name the game does not know checks that loading such a save does
            // not fail.
            DataHandler<UnlockSystemDataHandler>.Instance.SetUserData("oldSystem", true);
            // The cache is saved first so userData holds the current plates. Removing 3 entries
            // from index 12 shortens the list, and the restart must still build all 15 plates.
            PlateDataHandler saved = DataHandler<PlateDataHandler>.Instance;
            saved.SaveCacheData();
            ((System.Collections.Generic.List<object>)saved.userData["list"]).RemoveRange(12, 3);
            saved.SaveUserData();
            EducationNode node = Game.Start(Application.persistentDataPath);
            Assert.Equal(15, node.unitMgr.plates.Length);
            // Plenty of gold so MergeUntil can keep buying until the targets are reached.
            node.mainData.addGold(10000);
            var systems = DataHandler<UnlockSystemDataHandler>.Instance;

            MergeUntil(node, () => node.mainData.currentMaxId == 4);
            Assert.True(systems.isSystemUnlocked("chef", null, false)); // by dish 4
            Assert.False(systems.isSystemUnlocked("gemBuyFood", null, false));

            MergeUntil(node, () => node.mainData.userData.userLevel == 4);
            Game.CloseWindows();
            Assert.True(systems.isSystemUnlocked("adBuyFood", null, false)); // level 2
            Assert.True(systems.isSystemUnlocked("gourmet", null, false)); // level 3
            Assert.True(node.shopButton.tipGraph.visible); // a free dish for an ad
            // Level 1 has four open plates and level 3 has five, so the fifth plate (index 4)
            // shows unlock and the sixth still shows lock.
            Assert.Equal(5, node.unitMgr.plates.Count(p => p.plateStatus == PlateStatus.Unlock)); // level 3
            Assert.Equal("unlock", ((PlateNode)node.unitMgr.plates[4].node).lockStatus.selectedPage);
            Assert.Equal("lock", ((PlateNode)node.unitMgr.plates[5].node).lockStatus.selectedPage);
            Assert.Equal(3, node.mainData.maxCircle); // level 4
            Assert.EndsWith("/3", node.tableNode.startNode.circleLabel.text);
        }
    }
}
