/*
 * Plays the world map from the restaurant through the Game helper. The tests cover the locked map,
 * unlocking Paris by merging two dish 5s, the city cards, travelling to event1 and back, and
 * finishing the city by merging two dish 7s. Each instance records exception log messages from
 * construction on, and several tests assert that none occurred. Dispose unsubscribes and restarts
 * the game when the scene is not Main. After a scene change a held node is not reused:
 * TravelToParis and the back-button test re-read EducationNode.Instance.
 */
using System.Collections.Generic;
using CommonUI;
using EducationUI;
using FairyGUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The world map and its cities (event1 Paris, unlocked by dish 6; event4 coming soon), played from the restaurant.
    public class WorldMapTests : System.IDisposable
    {
        /// <summary>
        /// Holds the texts of exception-level log messages since this instance was created. Other
        /// log types are ignored.
        /// </summary>
        private readonly List<string> _exceptions = new List<string>();

        public WorldMapTests()
        {
            // The handler is subscribed in the constructor, so exceptions raised anywhere in the
            // test, scene loads included, are captured.
            Logger.messageLogged += OnLog;
        }

        private void OnLog(LogType type, string text)
        {
            if (type == LogType.Exception)
                _exceptions.Add(text);
        }

        // Back to the main restaurant, where the other tests expect the game.
        public void Dispose()
        {
            Logger.messageLogged -= OnLog;
            // Only a test that ends outside Main causes a restart.
            if (SingletonData<SettingManager>.Instance.currentSceneName != EduScene.Main)
                Game.Start();
        }

        private static double Resource(int id)
        {
            // Ids used here are 1 for main gold, 2 for gems and 3 for the gold the HUD shows in a
            // city.
            return DataHandler<ResourceDataHandler>.Instance.GetCacheData(id).count;
        }

        // Two dishes of this id land on plates (as rewards do), and the player drags one onto the other.
        private static void Merge(EducationNode node, int id)
        {
            node.unitMgr.createFoodByReward(id);
            node.unitMgr.createFoodByReward(id);
            // Ten seconds of play let both dishes land before they are looked up.
            Game.Run(10f);
            // At least two foods of this id must exist, or foods[1] throws.
            Food[] foods = System.Array.FindAll(node.unitMgr.foods, f => f.foodData.id == id);
            Food dragged = foods[0];
            dragged.node.onDragStart.Call();
            // The dragged dish is moved onto the other's position between drag start and drag end,
            // which is the drop that merges them.
            dragged.node.xy = foods[1].node.xy;
            dragged.node.onDragEnd.Call();
            Game.Run(2f);
        }

        // Past the tutorial, the player makes dish 6 and closes the new-dish, level-up and city-unlocked windows.
        private static EducationNode UnlockParis()
        {
            EducationNode node = Game.StartPastTutorial();
            Merge(node, 5);
            Game.CloseWindows();
            return node;
        }

        private static EventAlertMainNode OpenMap(EducationNode node)
        {
            node.worldMapBtn.onClick.Call();
            Game.Run(2f);
            return Game.Top<EventAlertWindow>().mainNode;
        }

        // Go on Paris's card: through the transition to the city's restaurant, whose card then shows.
        private static EducationNode TravelToParis(EducationNode node)
        {
            OpenMap(node).mainNode.okButton.onClick.Call();
            // The transition window is checked right after the tap, before the city loads.
            Game.Run(0.1f);
            Assert.NotNull(Game.Top<TransitionWindow>());
            // The city's card appears once its restaurant has loaded.
            Game.RunUntil(() => Game.Top<EventAlertWindow>() != null);
            return EducationNode.Instance;
        }

        [Fact]
        public void TheLockedMapShowsTheDishAndChefsThatOpenTheFirstCity()
        {
            EducationNode node = Game.StartPastTutorial();

            node.worldMapBtn.onClick.Call();
            Game.Run(1f);

            EventLockNode card = Game.Top<EventLockWindow>().mainNode.mainNode;
            // The card shows dish level 6 as the dish that opens the first city, and lists three
            // chefs.
            Assert.Equal("6", card.foodNode.levelLabel.text);
            Assert.Equal(3, card.list.numItems);
        }

        [Fact]
        public void MakingTheCitysDishAnnouncesItUnlocked()
        {
            EducationNode node = Game.StartPastTutorial();
            Merge(node, 5);
            // Two closes dismiss the new-dish and level-up windows, which leaves the unlock
            // announcement on top.
            Game.Close();
            Game.Close();

            EventUnlockMainNode window = Game.Top<EventUnlockWindow>().mainNode;
            Assert.Equal("Paris unlocked", window.mainNode.unlockLabel.text);
            Assert.Equal(EventStatus.Unlock, node.mainData.eventDataList[0].status);
            // Chef 4 moves to Unlocking when Paris opens. The last test sees it move to Unlock
            // when the city is finished.
            Assert.Equal(ChefStatus.Unlocking, DataHandler<ChefDataHandler>.Instance.chefDatas[4].status);
            Game.Close();
            Assert.Null(SingletonData<PopupManager>.Instance.GetTopWindow());
            Assert.Equal("Paris", node.worldMapBtn.iconNode.text);
            Assert.Equal(1, node.worldMapBtn.activateStatus.selectedIndex);
        }

        [Fact]
        public void TheMapOpensOnTheUnlockedCityAndShowsTheOthersLocked()
        {
            EducationNode node = UnlockParis();

            EventAlertMainNode card = OpenMap(node);
            Assert.Equal("Paris", card.mainNode.titleLabel.text);
            // For an open city, the card's ok controller is on its YES page.
            Assert.Equal("YES", card.mainNode.okStatus.selectedPage);
            Game.Close();
            EventUI.WorldmapMainNode map = Game.Top<EventWindow>().mainNode;
            Assert.Equal("unlcok", map.cityNodeEvent1.status.selectedPage);
            Assert.Equal("lock", map.cityNodeEvent2.status.selectedPage);

            map.cityNodeEvent2.onClick.Call();
            Game.Run(2f);
            card = Game.Top<EventAlertWindow>().mainNode;
            Assert.Equal("Tokyo", card.mainNode.titleLabel.text);
            Assert.Equal("unlock", card.mainNode.okStatus.selectedPage);
            // Tokyo stays locked, and its card names dish level 10.
            Assert.Equal("10", card.mainNode.unlockNode.foodNode.levelLabel.text);
            Game.Close();
            map.cityNodeEvent4.onClick.Call();
            Game.Run(2f);
            // The fourth city's card shows the comingsoon page.
            Assert.Equal("comingsoon", Game.Top<EventAlertWindow>().mainNode.mainNode.okStatus.selectedPage);
        }

        [Fact]
        public void GoingOnTheCardLoadsTheCitysRestaurant()
        {
            EducationNode node = TravelToParis(UnlockParis());

            Assert.Equal("event1", SingletonData<SettingManager>.Instance.currentSceneName);
            // The data prefix equals the scene name. The same prefix appears in the city's
            // PlayerPrefs keys, such as event1plate.
            Assert.Equal("event1", DataHandlerUtils.ExtraPrefix);
            Assert.Equal(1, node.mainData.currentEventData.id);
            // The city has eight dishes: the card and the event button both count 0 of 8, and the
            // table starts empty.
            Assert.Equal(8, node.mainData.maxId);
            Assert.Equal("Collect (0/8) dishes", Game.Top<EventAlertWindow>().mainNode.mainNode.descLabel.text);
            Assert.Equal("0/8", node.userLevelNode.eventBtn.text);
            Assert.Empty(node.unitMgr.foods);
            Assert.Empty(_exceptions);
        }

        [Fact]
        public void ACityKeepsItsOwnGoldAndDishesAndTheBackButtonGoesHome()
        {
            EducationNode node = TravelToParis(UnlockParis());
            Game.Close();
            double mainGold = Resource(1);

            node.quickBuyButton.onClick.Call();
            Game.Run(1f);

            // Quick buy in the city spends only city gold: main gold is unchanged and resource 3
            // falls below 100.
            Assert.Equal(mainGold, Resource(1));
            Assert.True(Resource(3) < 100);
            Assert.Equal("$ " + ObjectConvert.toMPString(Resource(3)), node.userLevelNode.totalGoldLabel.text);
            Assert.Contains("\"foodInstanceId\":", PlayerPrefs.GetString("event1plate"));
            node.backButton.onClick.Call();
            // The back button returns to Main with the world map window open.
            Game.RunUntil(() => Game.Top<EventWindow>() != null);
            node = EducationNode.Instance;
            Assert.Equal(EduScene.Main, SingletonData<SettingManager>.Instance.currentSceneName);
            // Main still has the dish 6 made before travelling, and back in Paris the first dish
            // is the dish 1 bought there.
            Assert.Equal(6, node.unitMgr.foods[0].foodData.id);
            Assert.Equal("$ " + ObjectConvert.toMPString(mainGold), node.userLevelNode.totalGoldLabel.text);

            Game.Close();
            node = TravelToParis(node);
            Assert.Equal(1, node.unitMgr.foods[0].foodData.id);
            Assert.Empty(_exceptions);
        }

        [Fact]
        public void FinishingTheCityGivesItsRewardsAndChefAndGoesHome()
        {
            EducationNode node = TravelToParis(UnlockParis());
            Game.Close();
            double gems = Resource(2);

            // Merging two dish 7s makes dish 8, the last of the city's eight, which closes the
            // event.
            Merge(node, 7);
            Game.Close();

            EventInsertNode window = Game.Top<EventInsertWindow>().mainNode.mainNode;
            Assert.Equal(EventStatus.Close, node.mainData.currentEventData.status);
            // Finishing Paris gives 50 gems, and the reward window lists two items.
            Assert.Equal(gems + 50, Resource(2));
            Assert.Equal(ChefStatus.Unlock, DataHandler<ChefDataHandler>.Instance.chefDatas[4].status);
            Assert.Equal(2, window.list.numItems);
            Assert.Equal("Paris reward collected", window.descLabel.text);
            Game.Close();
            // Closing the reward window sends the player to Main, where the gastronome window
            // opens.
            Game.RunUntil(() => Game.Top<GastronomeWindow>() != null);
            Assert.Equal(EduScene.Main, SingletonData<SettingManager>.Instance.currentSceneName);
            // Back home, the main restaurant's highest dish is still 6.
            Assert.Equal(6, EducationNode.Instance.mainData.currentMaxId);
            Assert.Empty(_exceptions);
        }
    }
}
