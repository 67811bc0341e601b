using System.Linq;
using CommonUI;
using EducationUI;
using FairyGUI;
using GastronomeInfoUI;
using InterstitialUI;
using OfflineRewardUI;
using PropUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SpeedCriticOfflineTests
    {
        /// <summary>
        /// Text of the first exception logged during the current Play, or null when there was none.
        /// </summary>
        private static string _exception;

        private static void OnLog(LogType type, string text)
        {
            // The null-coalescing keeps the first exception; later ones do not overwrite it.
            if (type == LogType.Exception) _exception = _exception ?? text;
        }

        private static void Play(System.Action test)
        {
            // Reset before each body, so an exception logged in an earlier test cannot fail this
            // one.
            _exception = null;
            UnityEngine.Logger.messageLogged += OnLog;
            // The handler is removed in finally, so it does not stay subscribed when the body
            // throws.
            try { test(); }
            finally { UnityEngine.Logger.messageLogged -= OnLog; }
            // Reached only when the body passed, so an exception logged by the game still fails a
            // test whose own assertions held.
            Assert.Null(_exception);
        }

        // The interstitial banner that follows a speed-up or a critic's reward: caught while it plays, then gone.
        private static InterstitialNode Interstitial()
        {
            // The banner is read while it is open, then the wait lasts until it closes by itself,
            // so callers go on with no window on top.
            Game.RunUntil(() => Game.Top<InterstitialWindow>() != null);
            InterstitialNode banner = ((InterstitialMainNode)Game.Top<InterstitialWindow>().contentPane).mainNode;
            Game.RunUntil(() => Game.Top<InterstitialWindow>() == null);
            return banner;
        }

        [Fact]
        public void AdsSpeedTheWaitersUpToTheLimitWithACountdownThenTheSpeedIsBackToNormal()
        {
            Play(() =>
            {
                EducationNode node = Game.StartPastTutorial();
                EducationData data = node.mainData;
                node.speedButton.onClick.Call();
                PropMainNode prop = (PropMainNode)Game.Top<PropWindow>().contentPane;
                // "00:00" shows that no speed-up is running yet.
                Assert.Equal("00:00", prop.mainNode.timeLabel.text);

                prop.mainNode.adBtn.onClick.Call();
                // The ad reward arrives over later frames, hence the wait for the doubled speed.
                Game.RunUntil(() => data.multipleSpeed == 2);
                Game.Run(1.5f);
                // The delay counts down as the game runs, so after the extra 1.5 s it lies between
                // 28 and 29, and both labels show "00:2".
                Assert.InRange(data.speedupDelay, 28, 29);
                Assert.StartsWith("00:2", prop.mainNode.timeLabel.text);
                Assert.Equal(1, node.speedButton.activateStatus.selectedIndex);
                Assert.StartsWith("00:2", node.speedButton.timeLabel.text);

                // Twenty more ads push the delay to its limit of 600. At the limit an ad only tops
                // it back up to 600, which is still above the value counted down since the last
                // ad, so each wait ends.
                for (int i = 0; i < 20; i++)
                {
                    float before = data.speedupDelay;
                    prop.mainNode.adBtn.onClick.Call();
                    Game.RunUntil(() => data.speedupDelay > before);
                }
                Assert.InRange(data.speedupDelay, 599, 600);
                Game.Run(1f);
                Assert.StartsWith("09:5", prop.mainNode.timeLabel.text);

                // Closing the prop window brings the interstitial on its "prop" page.
                prop.closeButton.onClick.Call();
                Assert.Equal("prop", Interstitial().status.selectedPage);
                // Runs past the whole 600-second countdown, after which the speed and the button
                // are back to normal.
                Engine.Run(600, 1f);
                Assert.Equal(1, data.multipleSpeed);
                Assert.Equal(0, node.speedButton.activateStatus.selectedIndex);
            });
        }

        // The critic that arrives on a plate after the interval; tapping it opens its card.
        private static GastronomeNode TapNextCritic(EducationNode node)
        {
            // meanwhile the kitchen makes dishes: the player opens each and bins it, so that plates stay free
            for (float t = 0; t < DataHandler<GourmetDataHandler>.Instance.gourmetConfig.interval - 5; t += 0.5f)
            {
                // Only dishes whose status is not 0 and that sit on a plate are handled. Those at
                // status 1 are clicked first, and every one is then dragged to (20, 500).
                foreach (Food dish in node.unitMgr.foods.Where(f => f.foodStatus != 0 && f.plate != null))
                {
                    if (dish.foodStatus == 1)
                        dish.node.onClick.Call();
                    dish.node.onDragStart.Call();
                    dish.node.xy = new Vector2(20, 500);
                    dish.node.onDragEnd.Call();
                }
                Engine.Run(0.5f, 0.5f);
            }
            // Five seconds before the interval no critic is on a plate yet. The next six seconds
            // pass the interval, and Single checks that exactly one critic has arrived.
            Assert.DoesNotContain(node.unitMgr.plates, p => p.gourmet != null);
            Engine.Run(6, 0.5f);
            node.unitMgr.plates.Select(p => p.gourmet).Single(g => g != null).node.onTouchBegin.Call();
            Game.Run(1f);
            GastronomeNode card = ((GastronomeMainNode)Game.Top<GastronomeWindow>().contentPane).mainNode;
            Assert.Equal("gourmet", card.status.selectedPage);
            return card;
        }

        [Fact]
        public void CriticsComeOnTheirIntervalAndGiveGoldPlatesOrAGoldMultiplierForAnAd()
        {
            Play(() =>
            {
                EducationNode node = Game.StartPastTutorial();
                node.mainData.addExp(24);   // level 3 unlocks the critics
                Game.Run(1f);
                Game.CloseWindows();        // the level-up window

                // the first, left alone after the tap: its red button counts down its stay, then leaves
                TapNextCritic(node);
                ((GastronomeMainNode)Game.Top<GastronomeWindow>().contentPane).closeButton.onClick.Call();
                Game.Run(2f);
                // While the critic stays, the right button counts its stay down from "00:2". After
                // stayTime it is gone and the lookup returns null.
                RightButton button = node.GetRightButtonByGourmet();
                Assert.True(button.visible);
                Assert.StartsWith("00:2", button.timeLabel.text);
                Engine.Run(DataHandler<GourmetDataHandler>.Instance.gourmetConfig.stayTime, 0.5f);
                Assert.Null(node.GetRightButtonByGourmet());

                GastronomeNode card = TapNextCritic(node);
                // The second critic offers a gold multiplier for an ad.
                Assert.Equal("Get x3", card.adsBtn.title);
                card.adsBtn.onClick.Call();
                InterstitialNode banner = Interstitial();
                Assert.Equal("x3 for 120 seconds!", banner.moneyNode.titleLabel.text);
                Game.Run(1f);
                Assert.Equal(3, node.mainData.gourmetMultipleData.multiple);
                // The critic's multiplier and the chef's multiplier multiply: 3 × the chef
                // multiple gives multipleGold.
                Assert.Equal(3 * node.mainData.chefMultipleData.multiple, node.mainData.multipleGold);

                // The third critic's get button pays two gold plates, counted as foods whose
                // source is Reward.
                TapNextCritic(node).getBtn.onClick.Call();
                banner = Interstitial();
                Assert.Equal("goldPlate", banner.status.selectedPage);
                Assert.Equal("x2", banner.goldPlateNode.countLabel.text);
                Assert.Equal(2, DataHandler<FoodDataHandler>.Instance.foodDatas.Values.Count(f => f.source == FoodSource.Reward));
            });
        }

        [Fact]
        public void TheTimeAfterLeavingThroughTheExitPromptIsPaidAtTheNextStart()
        {
            Play(() =>
            {
                EducationNode node = Game.StartPastTutorial();
                double output = Game.SendADishRound(node);
                // Escape opens the exit prompt, and its confirm button leaves the game.
                Input.PressKey(KeyCode.Escape);
                Game.Run(1f);
                Game.Top<SimpleAlertWindow>().ConfirmButton.onClick.Call();
                NTPManger.Instance.ServerTime = NTPManger.Instance.time + 3600; // started again an hour later

                // A new start from the saved data, one server hour later.
                Game.Start(Application.persistentDataPath);
                Game.RunUntil(() => Game.Top<OfflineRewardWindow>() != null);
                // An hour at the per-second output measured before leaving, with up to two seconds
                // of slack for the frames run around the exit.
                Assert.InRange(DataHandler<OfflineDataHandler>.Instance.offlineAddGold, 3600 * output, 3602 * output);
            });
        }

        // The player leaves the game and comes back: the saved last-offline time is moved back instead of waiting.
        private static OfflineRewardMainNode Away(int seconds)
        {
            // The pause and unfocus come before the saved time is moved back, and the focus and
            // resume after it. On return the game therefore counts the shifted gap as time spent
            // away.
            Engine.Broadcast("OnApplicationPause", true);
            Engine.Broadcast("OnApplicationFocus", false);
            DataHandler<EventDataHandler>.Instance.getEventData(EduScene.Main).lastOfflineTime -= seconds;
            Engine.Broadcast("OnApplicationFocus", true);
            Engine.Broadcast("OnApplicationPause", false);
            Game.Run(1f);
            return (OfflineRewardMainNode)Game.Top<OfflineRewardWindow>().contentPane;
        }

        [Fact]
        public void OfflineEarningsAreTakenOnceDoubledByAnAdOrTripledForGems()
        {
            Play(() =>
            {
                EducationNode node = Game.StartPastTutorial();
                EducationData data = node.mainData;
                double output = Game.SendADishRound(node);

                OfflineRewardMainNode window = Away(3600);
                double earned = DataHandler<OfflineDataHandler>.Instance.offlineAddGold;
                // The hour away pays between 3600 and 3601 times the per-second output.
                Assert.InRange(earned, 3600 * output, 3601 * output);
                Assert.Equal("$ " + earned.toMPString(), window.mainNode.countLabel.text);
                double gold = data.getTotalGold;
                window.mainNode.doubleBtn.onClick.Call();
                // Waits for the ad reward, then checks that the earnings were paid exactly twice,
                // not once plus a bonus.
                Game.RunUntil(() => data.getTotalGold > gold + earned);
                Assert.Equal(gold + 2 * earned, data.getTotalGold, 3);
                Game.RunUntil(() => Game.Top<OfflineRewardWindow>() == null);
                node.speedButton.onClick.Call();        // a later ad does not pay the offline earnings again
                ((PropMainNode)Game.Top<PropWindow>().contentPane).mainNode.adBtn.onClick.Call();
                Game.Run(1f);
                // The bounds show that nothing was lost and that the later ad did not pay the
                // offline earnings a third time.
                Assert.InRange(data.getTotalGold, gold + 2 * earned, gold + 3 * earned - 1);
                ((PropMainNode)Game.Top<PropWindow>().contentPane).closeButton.onClick.Call();
                Game.Run(1f);

                window = Away(3600);
                earned = DataHandler<OfflineDataHandler>.Instance.offlineAddGold;
                gold = data.getTotalGold;
                // Tripling costs 10 gems. It pays at once, and the gems fall to 40.
                Assert.Equal("10", ((ButtonUI.TripleUPButton)window.mainNode.tripleBtn).countLabel.text);
                window.mainNode.tripleBtn.onClick.Call();
                Assert.Equal(gold + 3 * earned, data.getTotalGold, 3);
                Assert.Equal(40, data.getTotalGem);
                Game.Run(1f);
                Assert.Equal("$ " + data.getTotalGold.toMPString(), node.userLevelNode.totalGoldLabel.text);

                // Spending 35 leaves 5 gems, under the 10-gem price of the next triple.
                data.costGem(35);
                window = Away(3600);
                earned = DataHandler<OfflineDataHandler>.Instance.offlineAddGold;
                gold = data.getTotalGold;
                window.mainNode.tripleBtn.onClick.Call();
                // The refused triple shows the notice, keeps the same window open and spends no
                // gems.
                Assert.Contains(GRoot.inst.GetChildren(), c => c is NoticeInformationNode n && n.infoNode.titleLabel.text == "Not enough gems");
                Assert.Same(window, Game.Top<OfflineRewardWindow>().contentPane);
                Assert.Equal(5, data.getTotalGem);
                // Closing the window pays the earnings once.
                window.closeButton.onClick.Call();
                Assert.Equal(gold + earned, data.getTotalGold, 3);
            });
        }
    }
}
