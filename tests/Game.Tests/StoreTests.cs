using System;
using System.Linq;
using EducationUI;
using FairyGUI;
using NetworkLoadingUI;
using ShopProductUI;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    // The gem store, the VIP page, remove ads and restore, on the store stand-in that answers unpaid.
    public class StoreTests
    {
        private static double Gems()
        {
            // Resource 2 holds the gems; the tests compare it with its own earlier value, not with
            // a fixed number.
            return DataHandler<ResourceDataHandler>.Instance.GetCacheData(2).count;
        }

        private static NetworkLoadingNode Overlay()
        {
            // The overlay is found among GRoot's children by type; First throws if none has been
            // added, so call this only after a purchase has started.
            return (NetworkLoadingNode)Enumerable.Range(0, GRoot.inst.numChildren).Select(GRoot.inst.GetChildAt).First(o => o is NetworkLoadingNode);
        }

        private static string AlertText()
        {
            CommonUI.SimpleAlertWindow alert = Game.Top<CommonUI.SimpleAlertWindow>();
            // Null while no alert is on top, which the WaitUntil calls use as their not-yet
            // condition.
            return alert == null ? null : alert.mainNode.contentNode.contentLabel.text;
        }

        private static ShopProductWindow OpenGemStore(EducationNode node)
        {
            ((CommonUI.ResourceNode)node.gemResourceNode).addBtn.onClick.Call();
            // One second of game time lets the window open before Top looks for it.
            Game.Run(1f);
            return Game.Top<ShopProductWindow>();
        }

        // The gem "+" opens the store with shop.json's gem products at the store's prices; an unpaid purchase shows
        // the network overlay while under way, then gives nothing and no alert.
        [Fact]
        public void GemStoreListsStorePricesAndAnUnpaidPurchaseGivesNothing()
        {
            EducationNode node = Game.StartPastTutorial();
            double gems = Gems();

            GList list = OpenGemStore(node).mainNode.list;

            Assert.Equal(6, list.numChildren);
            ShopProductCellNode cell = (ShopProductCellNode)list.GetChildAt(0);
            Assert.Equal("$0.99", cell.priceLabel.text);
            Assert.Equal("60", cell.gemNode.countLabel.text);
            list.onClickItem.Call(cell);
            // Checked straight after the click, while the unpaid purchase is still under way.
            Assert.True(Overlay().visible);
            Game.WaitUntil(() => !Overlay().visible);
            // Half a second more, so a late reward or alert would already have arrived before the
            // gems are checked unchanged.
            Game.Run(0.5f);
            Assert.Equal(gems, Gems());
            Assert.NotNull(Game.Top<ShopProductWindow>());
        }

        // Only the test's own call makes the store pay: the receipt goes to the game server for validation, and the
        // gems arrive with the thank-you alert; the store's gem count and, once closed, the HUD show them.
        [Fact]
        public void APaidGemPurchaseIsValidatedByTheServerAndGivesTheGems()
        {
            EducationNode node = Game.StartPastTutorial();
            double gems = Gems();
            ShopProductWindow store = OpenGemStore(node);
            GList list = store.mainNode.list;

            // Without this the store answers unpaid; the name says it covers only the next
            // purchase.
            UnityPurchasing.LetNextPurchasePay();
            list.onClickItem.Call(list.GetChildAt(1));
            Game.WaitUntil(() => AlertText() != null);

            Assert.Equal("BUY SUCCESS! YOU ARE THE REAL TYCOON!", AlertText());
            // Cell 1 gives 330 gems, against 60 for cell 0.
            Assert.Equal(gems + 330, Gems());
            Assert.False(Overlay().visible);
            Assert.Equal((gems + 330).ToString(), ((CommonUI.ResourceNode)store.mainNode.resourceNode).titleLabel.text);
            Game.Top<CommonUI.SimpleAlertWindow>().CloseBtnEvent();
            Game.Run(1f);
            // The HUD's gem label is checked only after the store closes; three seconds covers the
            // closing.
            store.CloseBtnEvent();
            Game.Run(3f);
            Assert.Equal((gems + 330).ToString(), ((CommonUI.ResourceNode)node.gemResourceNode).titleLabel.text);
        }

        // The plate "+" opens the VIP page with subscription.bytes' offer and the store's price; its buy button only
        // says "Coming Soon" and starts no purchase; privacy opens the policy page.
        [Fact]
        public void VipPageShowsTheOfferAndItsBuyButtonOnlySaysComingSoon()
        {
            EducationNode node = Game.StartPastTutorial();
            node.tableNode.cuttingBoardNode.plateAddBtn.onClick.Call();
            Game.Run(1f);
            BoostUI.BoostMainNode page = Game.Top<BoostWindow>().mainNode;

            Assert.Equal("3 days free trial, then $0.99 per week", page.buyBtn.tipsLabel.text);
            Assert.Equal("+3", ((CommonUI.LevelRewardNode)page.foodNode).countLabel.text);
            Assert.Equal("50 every day!", page.gemNode.titleLabel.text);
            page.buyBtn.onClick.Call();
            // Last, because the notice just raised sits above any earlier one.
            NoticeInformationNode notice = (NoticeInformationNode)Enumerable.Range(0, GRoot.inst.numChildren).Select(GRoot.inst.GetChildAt).Last(o => o is NoticeInformationNode);
            Assert.Equal("Coming Soon", notice.infoNode.titleLabel.text);
            Assert.False(Overlay().visible);
            Assert.False(node.mainData.subscriptionIsActive);
            page.privacyBtn.onClick.Call();
            // openedURLs records every URL the game asks to open; the privacy button must have
            // added the policy URL last.
            Assert.Equal(CommonConfig.GamePrivacyPolicyUrl, Application.openedURLs.Last());
        }

        // The developer test menu opens RemoveAdsWindow at the store's price: unpaid, nothing; paid and validated,
        // the window closes on the thank-you alert.
        [Fact]
        public void RemoveAdsFromTheTestMenuThanksOnlyAPaidPurchase()
        {
            // The test menu is reached with the test tool on; the finally sets it back to false so
            // later tests run without it.
            CommonConfig.supportTestTool = true;
            try
            {
                EducationNode node = Game.StartPastTutorial();
                node.testButton.onClick.Call();
                Game.Run(1f);
                GList menu = Game.Top<TestWindow>().mainNode.list;
                // The menu entry is found by its title, not by its position.
                Enumerable.Range(0, menu.numChildren).Select(i => (GButton)menu.GetChildAt(i)).First(b => b.title == "RemoveAdsWindow").onClick.Call();
                Game.Run(1f);
                RemoveAdsUI.BuyBtn buy = Game.Top<RemoveAdsWindow>().mainNode.mainNode.buyBtn;
                Assert.Equal("$0.99", buy.text);

                buy.onClick.Call();
                Game.WaitUntil(() => !Overlay().visible);
                Game.Run(0.5f);
                // An unpaid purchase leaves the window open.
                Assert.NotNull(Game.Top<RemoveAdsWindow>());
                UnityPurchasing.LetNextPurchasePay();
                buy.onClick.Call();
                Game.WaitUntil(() => AlertText() != null);
                Assert.Equal("BUY SUCCESS! YOU ARE THE REAL TYCOON!", AlertText());
                Game.Top<CommonUI.SimpleAlertWindow>().CloseBtnEvent();
                Game.Run(1f);
                // RemoveAdsWindow closed with the alert, leaving the menu it was opened from on
                // top.
                Assert.Equal("TestWindow", SingletonData<PopupManager>.Instance.GetTopWindow().GetType().Name);
            }
            finally
            {
                CommonConfig.supportTestTool = false;
            }
        }

        // Settings' restore: on Android the code only tells there is nothing to restore; on iOS it asks the store to
        // restore, with no alert.
        [Fact]
        public void RestorePurchasesAlertsOnAndroidAndAsksTheStoreOnIos()
        {
            EducationNode node = Game.StartPastTutorial();
            node.settingBtn.onClick.Call();
            Game.Run(1f);
            // restireBtn is the field's name as bound.
            GButton restore = Game.Top<SettingWindow>().mainNode.mainNode.restireBtn;

            restore.onClick.Call();
            Game.Run(1f);
            Assert.Equal("You have no subscription to restore.", AlertText());
            Game.Top<CommonUI.SimpleAlertWindow>().CloseBtnEvent();
            Game.Run(1f);
            // The tests otherwise run as Android; the finally sets that back even if the click
            // throws.
            Application.platform = RuntimePlatform.IPhonePlayer;
            bool restored = false;
            // |= keeps the flag true once the message is seen, whatever is logged after it.
            Action<LogType, string> log = (type, text) => restored |= text == "OnRestoredSubscription";
            LogType filter = Debug.unityLogger.filterLogType;
            // Lowered to Log so the Log-level message reaches messageLogged; the saved filter
            // comes back in the finally.
            Debug.unityLogger.filterLogType = LogType.Log;
            Logger.messageLogged += log;
            try
            {
                restore.onClick.Call();
                Game.Run(1f);
            }
            finally
            {
                Logger.messageLogged -= log;
                Debug.unityLogger.filterLogType = filter;
                Application.platform = RuntimePlatform.Android;
            }
            Assert.True(restored);
            Assert.NotNull(Game.Top<SettingWindow>());
        }
    }
}
