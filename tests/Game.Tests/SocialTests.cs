using System.Collections.Generic;
using System.IO;
using System.Linq;
using cn.sharesdk.unity3d;
using EducationUI;
using FairyGUI;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Facebook, sharing, local notifications and deep links, on their stand-ins.
    public class SocialTests
    {
        private static double Gems()
        {
            // Read from the resource cache itself, not from mainData.
            return DataHandler<ResourceDataHandler>.Instance.GetCacheData(2).count;
        }

        // The chef list's first slot is the Facebook one: it opens FacebookWindow.
        private static FacebookUI.FacebookMainNode OpenFacebook(EducationNode node)
        {
            node.gastronomeList.onClickItem.Call(node.gastronomeList.GetChildAt(0));
            Game.Run(1f);
            return Game.Top<FacebookWindow>().mainNode;
        }

        private static void Login(FacebookUI.FacebookMainNode window)
        {
            window.mainNode.loginBtn.onClick.Call();
            // The login finishes over frames, and page 1 is the logged-in page.
            Game.RunUntil(() => window.mainNode.loginStatus.selectedIndex == 1);
        }

        // Connect signs in the local Facebook player for the binding bonus on income; like opens the page and gives
        // its gems once; invite shares the download link.
        [Fact]
        public void FacebookConnectGivesTheIncomeBonusLikeGivesGemsOnceAndInviteShares()
        {
            EducationNode node = Game.StartPastTutorial();
            // Taken before the login, so the bonus is checked as exactly +0.1.
            float multiple = node.mainData.chefUnionFBResourceMultiple;
            FacebookUI.FacebookMainNode window = OpenFacebook(node);
            Assert.Equal("Friends", window.mainNode.titleLabel.text);
            Assert.Equal("+10%", window.mainNode.coutLabel.text);

            Login(window);
            Assert.Equal("Local Player", window.mainNode.titleLabel.text);
            Assert.Equal("Currently have: [color=#ff0000]0 friends[/color] playing", window.mainNode.tipsLabel.text);
            Assert.Equal("100000000000001", DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.platformId);
            Assert.Equal(multiple + 0.1f, node.mainData.chefUnionFBResourceMultiple, 4);

            double gems = Gems();
            ButtonUI.LikeButton like = (ButtonUI.LikeButton)window.mainNode.likeBtn;
            like.onClick.Call();
            // The second like opens the page again but pays no more: +20 only once.
            like.onClick.Call();
            Assert.Equal(gems + 20, Gems());
            Assert.False(like.gemGroup.visible);
            Assert.Equal(CommonConfig.GameFacebookWebUrl, Application.openedURLs.Last());

            window.mainNode.updateBtn.onClick.Call();
            Assert.Equal("Come and cook with me in Idle Restaurant!", ShareSDK.shared.Last().text);
            Assert.Equal(CommonConfig.ShareDownloadUrl, ShareSDK.shared.Last().url);
        }

        // After the login the avatar sync downloads the Facebook picture into the image cache, and the chef list's
        // Facebook slot and the window's icon show it.
        [Fact]
        public void AvatarSyncAfterLoginShowsTheFacebookPicture()
        {
            EducationNode node = Game.StartPastTutorial();
            FacebookUI.FacebookMainNode window = OpenFacebook(node);
            ButtonUI.IconMaskNode slot = ((ButtonUI.GastronomeButton)((GastronomeSmallNode)node.gastronomeList.GetChildAt(0)).iconNode).iconNode;
            GLoader icon = ((ButtonUI.GastronomeButton)window.iconNode).iconNode.iconNode;
            Login(window);
            // The chef list slot and the window icon load their textures separately, so the wait
            // needs both.
            Game.WaitUntil(() => slot.iconNode.texture != null && icon.texture != null);

            string userId = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId;
            Assert.True(File.Exists(Global.Instance.GetUserAvatarPath(userId)));
            Assert.Equal("user", slot.iconStatus.selectedPage);
        }

        // Two equal dishes merged make a new dish: its window's share button shares a screenshot and gives the
        // share gems once.
        [Fact]
        public void SharingANewDishGivesItsGemsOnce()
        {
            EducationNode node = Game.StartPastTutorial();
            // Two quick buys bring two equal dishes, which are merged below.
            node.quickBuyButton.onClick.Call();
            node.quickBuyButton.onClick.Call();
            Game.Run(1f);
            Food[] foods = node.unitMgr.foods;
            foods[0].node.onDragStart.Call();
            // Dropping one dish on the other's position makes them merge.
            foods[0].node.xy = foods[1].node.xy;
            foods[0].node.onDragEnd.Call();
            Game.RunUntil(() => Game.Top<MergeFoodWindow>() != null && Game.Top<MergeFoodWindow>().mainNode.CanShare);
            MergeFoodUI.MergeFoodMainNode window = Game.Top<MergeFoodWindow>().mainNode;
            double gems = Gems();
            int shared = ShareSDK.shared.Count;

            window.shareBtn.onClick.Call();
            // Half a second lets each share go out before the next tap.
            Game.Run(0.5f);
            window.shareBtn.onClick.Call();
            Game.Run(0.5f);

            // Both taps share, but the gems come only once: +5.
            Assert.Equal(shared + 2, ShareSDK.shared.Count);
            Assert.Equal("Look at the new dish I cooked!", ShareSDK.shared.Last().text);
            Assert.NotEmpty(ShareSDK.shared.Last().image);
            Assert.Equal(gems + 5, Gems());
            Assert.False(window.shareBtn.rewardGroup.visible);
        }

        // The login schedules the "come back" reminder every 12 h with the restaurant's output; leaving the game
        // reschedules it with the output of the moment.
        [Fact]
        public void TheComeBackReminderIsScheduledAndRescheduledOnLeaving()
        {
            UTNotifications.Manager notifications = UTNotifications.Manager.Instance;
            EducationNode node = Game.StartPastTutorial();
            UTNotifications.ScheduledNotification reminder = notifications.scheduled.Single();
            Assert.Equal(UTNotificationId.Login, reminder.id);
            // 43200 s = 12 h, both for the first reminder and for each repeat.
            Assert.Equal(43200, reminder.triggerInSeconds);
            Assert.Equal(43200, reminder.intervalSeconds);

            // Earnings are made first, so the reminder written on leaving differs from the one at
            // login.
            Game.SendADishRound(node);
            int cancelled = notifications.cancelled.Count;
            Engine.Broadcast("OnApplicationFocus", false);

            // The label reads "output/…", and only the part before '/' goes into the reminder.
            string output = node.userLevelNode.outputGoldLabel.text.Split('/')[0];
            // Skipping earlier cancels checks that leaving cancels only the login reminder before
            // scheduling it again.
            Assert.Equal(UTNotificationId.Login, notifications.cancelled.Skip(cancelled).Single());
            Assert.Equal($"Your restaurant earned {output} while you were away. Come back and collect it!", notifications.scheduled.Single().text);
            Assert.NotEqual(reminder.text, notifications.scheduled.Single().text);
        }

        // A deep link reaches the game as UnitySendMessage delivers it to the Global object; it is decoded and
        // handled at once, and nothing opens.
        [Fact]
        public void AUrlSchemeIsDecodedAndOpensNothing()
        {
            Game.StartPastTutorial();
            // This is the JSON shape the OnURLScheme handler decodes: scheme, host, path and
            // query.
            string link = JsonConvert.SerializeObject(new Dictionary<string, string> { { "scheme", "restaurant" }, { "host", "open" }, { "path", "/shop" }, { "query", "id=3&from=mail" } });

            GameObject.Find("Global").SendMessage("OnURLScheme", link);
            Game.Run(0.5f);

            // The decoded link is kept only in a private field of PopupManager, so it is read by
            // reflection.
            URLSchemeDecoder decoded = (URLSchemeDecoder)typeof(PopupManager).GetField("_urlSchemeDecoder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(SingletonData<PopupManager>.Instance);
            Assert.Equal("restaurant", decoded.scheme);
            // The leading '/' of the path is dropped: "/shop" becomes "shop".
            Assert.Equal("shop", decoded.path);
            Assert.Equal("3", decoded.parameters["id"]);
            Assert.Equal("mail", decoded.parameters["from"]);
            Assert.Null(SingletonData<PopupManager>.Instance.GetTopWindow());
        }
    }
}
