/*
 * Drives the settings window, the back key and the developer tools from a started game. Each test
 * then checks the visible result and, for language and sound, that the choice survives a restart
 * from the same data path. OpenSettings clicks the settings button, runs a second of frames and
 * returns the window's inner node. Language changes and the restart cheat rebuild the main node,
 * so those tests wait for a new EducationNode instance before reading labels. Static switches such
 * as CommonConfig.supportTestTool and canShowFPS are set for a test and reset to false inside it.
 */
using System.Collections.Generic;
using System.Linq;
using CommonUI;
using EducationUI;
using FairyGUI;
using SettingUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The settings window, the back key and the developer tools.
    public class SettingTests
    {
        /// <summary>
        /// One second of frames lets the window open before it is read from the top of the popups.
        /// </summary>
        private static SettingNode OpenSettings(EducationNode node)
        {
            node.settingBtn.onClick.Call();
            Game.Run(1f);
            return Game.Top<SettingWindow>().mainNode.mainNode;
        }

        [Fact]
        public void ChosenLanguageReloadsTheTextsAndIsKeptAcrossStarts()
        {
            EducationNode node = Game.StartPastTutorial();
            Assert.EndsWith("/s", node.userLevelNode.outputGoldLabel.text);
            LanguageComboBoxNode languages = OpenSettings(node).languageBtn;
            Assert.Equal("English", languages.text);

            languages.onClick.Call();
            // The dropdown is the newest GList on the root, and its item 1 is the second language.
            GList dropdown = GRoot.inst.GetChildren().OfType<GList>().Last();
            dropdown.onClickItem.Call(dropdown.GetChildAt(1));
            // Choosing a language rebuilds the main node, so the wait ends when
            // EducationNode.Instance is a different object.
            Game.RunUntil(() => EducationNode.Instance != null && EducationNode.Instance != node);
            Game.Run(1f);

            Assert.Equal(Common.LanguageZH, Common.GetCurrentLanguage());
            Assert.EndsWith("/秒", EducationNode.Instance.userLevelNode.outputGoldLabel.text);
            node = Game.Start(Application.persistentDataPath);
            Assert.Null(SingletonData<PopupManager>.Instance.GetTopWindow()); // the loading window gone, not loading twice
            Assert.Equal(Common.LanguageZH, Common.GetCurrentLanguage());
            Assert.EndsWith("/秒", node.userLevelNode.outputGoldLabel.text);
            Assert.Equal("简体中文", OpenSettings(node).languageBtn.text);
        }

        [Fact]
        public void MusicAndSoundTurnedOffStayOffAcrossStarts()
        {
            EducationNode node = Game.StartPastTutorial();
            Assert.Equal("EducationBGM", SoundManager.music);
            SettingNode settings = OpenSettings(node);
            // Both toggles switch off: the music stops at once and both buttons read unselected.
            settings.musicBtn.onClick.Call();
            settings.soundBtn.onClick.Call();
            Assert.Null(SoundManager.music);
            Assert.False(settings.musicBtn.selected);
            Assert.False(settings.soundBtn.selected);

            node = Game.Start(Application.persistentDataPath);
            settings = OpenSettings(node);
            Assert.Null(SoundManager.music);
            // With sound off, nothing is played after the restart.
            Assert.Null(SoundManager.lastSFX);
            Assert.False(settings.musicBtn.selected);
            Assert.False(settings.soundBtn.selected);

            settings.musicBtn.onClick.Call();
            Assert.Equal("EducationBGM", SoundManager.music);
        }

        [Fact]
        public void RestoreSaysThereIsNothingToRestoreAndSupportWritesAnEmail()
        {
            SettingNode settings = OpenSettings(Game.StartPastTutorial());
            // With no subscription, restoring ends in an alert that says so and is dismissed with
            // OK.
            settings.restireBtn.onClick.Call();
            Game.Run(1f);
            SimpleAlertWindow alert = Game.Top<SimpleAlertWindow>();
            Assert.Equal("You have no subscription to restore.", alert.mainNode.contentNode.contentLabel.text);
            alert.ConfirmButton.onClick.Call();
            Game.Run(1f);

            settings.supportBtn.onClick.Call();
            // The support button starts an intent that is read back here, and its action, subject
            // and text are checked.
            Dictionary<string, object> mail = AndroidJavaObject.startedIntents.Last();
            Assert.Equal("android.intent.action.SENDTO", mail["action"]);
            Assert.Equal("mailto:support@localhost", mail["data"]);
            Assert.Equal("Idle Restaurant feedback", mail["android.intent.extra.SUBJECT"]);
            Assert.Equal("\nversion:1.0.0", mail["android.intent.extra.TEXT"]);
        }

        [Fact]
        public void BackKeyClosesTheTopWindowThenAsksAndQuits()
        {
            OpenSettings(Game.StartPastTutorial());
            // The first Escape closes the settings window. The second, with no window open, asks
            // whether to quit, and only OK sets isQuitting.
            Input.PressKey(KeyCode.Escape);
            Game.Run(1f);
            Assert.Null(SingletonData<PopupManager>.Instance.GetTopWindow());

            Input.PressKey(KeyCode.Escape);
            Game.Run(1f);
            SimpleAlertWindow alert = Game.Top<SimpleAlertWindow>();
            Assert.Equal("Do you really want to exit the game?", alert.mainNode.contentNode.contentLabel.text);
            Assert.False(Application.isQuitting);
            alert.ConfirmButton.onClick.Call();
            Assert.True(Application.isQuitting);
        }

        [Fact]
        public void TestMenuAddsGoldAndWipesTheSave()
        {
            CommonConfig.supportTestTool = true; // as GAME_ENV other than production sets it
            EducationNode node = Game.StartPastTutorial();
            string userId = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId;
            Assert.True(node.testButton.visible);
            node.testButton.onClick.Call();
            Game.Run(1f);
            List<GObject> cheats = Game.Top<TestWindow>().mainNode.list.GetChildren().ToList();

            cheats.Cast<GButton>().First(c => c.title == "添加金币100000000").onClick.Call();
            Game.Run(1f);
            // The 100 starting gold plus the cheat's 100000000.
            Assert.Equal(100000100, DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).count);
            Assert.Equal("$ 100M", node.userLevelNode.totalGoldLabel.text);
            cheats.Cast<GButton>().First(c => c.title == "FoodInfoWindow").onClick.Call(); // the last dish's card
            Game.Run(1f);
            Assert.Equal("Grand Banquet", Game.Top<FoodInfoWindow>().mainNode.upgradeFoodNameLabel.text);

            // The restart cheat wipes the save, so the game comes back with a new user id and the
            // starting 100 gold.
            cheats.Cast<GButton>().First(c => c.title == "重启游戏").onClick.Call();
            Game.RunUntil(() => EducationNode.Instance != null && EducationNode.Instance != node);
            Game.Run(1f);
            // Reset before the asserts, so a failing check does not leave the test menu on.
            CommonConfig.supportTestTool = false;
            Assert.NotEqual(userId, DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId);
            Assert.Equal("$ 100", EducationNode.Instance.userLevelNode.totalGoldLabel.text);
        }

        // The frame-time overlay follows the build's environment: none in production (the default), a label each
        // frame in a dev build.
        [Fact]
        public void FpsOverlayShowsTheFrameTimeInADevBuildOnly()
        {
            Game.StartPastTutorial();
            // GUI.drawn collects the drawn labels; clearing it means only the next second is
            // counted.
            GUI.drawn.Clear();
            Game.Run(1f);
            Assert.Empty(GUI.drawn);

            // the setting as a dev start reads it: the game's assembly loaded afresh with GAME_ENV=dev
            string env = System.Environment.GetEnvironmentVariable("GAME_ENV");
            System.Environment.SetEnvironmentVariable("GAME_ENV", "dev");
            // A separate, collectible load context runs the assembly's static setup again, now
            // under GAME_ENV=dev. Only the canShowFPS it computes is copied into the loaded
            // CommonConfig.
            System.Reflection.Assembly dev = new System.Runtime.Loader.AssemblyLoadContext("dev", true)
                .LoadFromAssemblyPath(typeof(CommonConfig).Assembly.Location);
            CommonConfig.canShowFPS = (bool)dev.GetType("CommonConfig").GetField("canShowFPS").GetValue(null);
            // The variable is restored at once, so later starts read the build's own setting.
            System.Environment.SetEnvironmentVariable("GAME_ENV", env);
            Game.Run(3f);
            GUI.drawn.Clear();
            Game.Run(1f);
            CommonConfig.canShowFPS = false;
            // At 30 frames a second, one second draws 30 labels, the last of them 33.3 ms.
            Assert.Equal(30, GUI.drawn.Count(text => text.EndsWith("fps)")));
            Assert.Equal("33.3 ms (30 fps)", GUI.drawn.Last());
        }
    }
}
