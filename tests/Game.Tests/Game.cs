using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using EducationUI;
using FairyGUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The game started as the host starts it, and played frame by frame in simulated time.
    public static class Game
    {
        private static bool _started;

        public static string NewSaveFolder()
        {
            return Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        }

        // A new player who took the loading screen's offer to skip every guide (the game's TestCompleteAllGuide),
        // then started again: the restaurant with no tutorial in control.
        public static EducationNode StartPastTutorial()
        {
            Start();
            DataHandler<GuideDataHandler>.Instance.TestCompleteAllGuide();
            DataHandler<GuideDataHandler>.Instance.StopGuideData(); // guide 1 had begun: end it, as a new process would not run it
            return Start(Application.persistentDataPath);
        }

        // Starts the game on this save folder (a new one by default) and runs it until the restaurant is up.
        // After the first start, a start is the game's own restart: back to the loading scene, all data reloaded.
        public static EducationNode Start(string saveFolder = null)
        {
            saveFolder = saveFolder ?? NewSaveFolder();
            // Program.Start runs once per process; every later start reuses it and restarts
            // through Global.ReloadGame.
            if (!_started)
            {
                _started = true;
                Program.Start(saveFolder);
            }
            else
            {
                Engine.RunFrame(Program.FrameTime); // the last frame writes what changed
                // Written to disk before the folder changes: setting persistentDataPath drops the
                // prefs held in memory, so anything unsaved would be lost.
                PlayerPrefsUtils.ForceSave();
                Application.persistentDataPath = saveFolder;
                Global.Instance.ReloadGame(true);
                RunUntil(() => EducationNode.Instance == null);
                // what a new process starts with, once the old restaurant is gone (so that it starts no guide in its
                // last frames): not quitting, the save's data and texts in its language, the main restaurant,
                // no Facebook login yet, and the player in control
                Application.isQuitting = false;
                UserBaseDataHandler user = DataHandler<UserBaseDataHandler>.Instance;
                user.LoginPlatformId = user.LoginPlatformKey = user.LoginPlatformUserName = null;
                ConfigHandler<ModuleManager>.Instance.ReloadGameData();
                ConfigHandler<LocalizableDataHandler>.Instance.ReloadFairyLocalizable();
                SingletonData<SettingManager>.Instance.currentSceneName = EduScene.Main;
                Global.Instance.controlType = GlobalControlType.User;
            }
            RunUntil(() => EducationNode.Instance != null && EducationController.eduPanel != null);
            Run(1f);
            return EducationNode.Instance;
        }

        // A dish bought and sent round the table, so that the restaurant earns. Returns its output per second.
        public static double SendADishRound(EducationNode node)
        {
            node.quickBuyButton.onClick.Call();
            Run(1f);
            Food dish = node.unitMgr.foods[0];
            dish.node.onDragStart.Call();
            GGraph start = node.tableNode.checkCircleGraph;
            // Places the dish at the centre of the check circle: start.xy + size / 2 in the
            // circle's parent, converted to the dish's parent. A circle at (100, 200) sized 80 x
            // 40 gives (140, 220) before the conversion.
            dish.node.xy = start.parent.TransformPoint(start.xy + start.size / 2, dish.node.parent);
            dish.node.onDragEnd.Call();
            Run(1f);
            return node.mainData.getAllFoodOutput();
        }

        public static void Run(float seconds)
        {
            Engine.Run(seconds, Program.FrameTime);
        }

        public static void RunUntil(Func<bool> done, float maxSeconds = 60f)
        {
            // maxSeconds is game time, counted in frames of Program.FrameTime; done is checked
            // before each frame, so a condition already true runs none.
            for (float t = 0; !done(); t += Program.FrameTime)
            {
                Assert.True(t < maxSeconds, "timed out");
                Engine.RunFrame(Program.FrameTime);
            }
        }

        // Runs frames with a moment of real time between them until done: for answers that come from other threads
        // (the game server over HTTP, downloads).
        public static void WaitUntil(Func<bool> done, int maxMilliseconds = 10000)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                // The limit is real time, so the game time run meanwhile depends on how fast the
                // frames go.
                Assert.True(clock.ElapsedMilliseconds < maxMilliseconds, "timed out");
                Engine.RunFrame(Program.FrameTime);
                Thread.Sleep(5);
            }
        }

        // The window on top closed through its close button, as a player closes it.
        public static void Close()
        {
            // Needs a window on top.
            SingletonData<PopupManager>.Instance.GetTopWindow().MainNode.GetChild("closeButton").onClick.Call();
            Run(1f);
        }

        // Every window that comes up closed, each through its close button.
        public static void CloseWindows()
        {
            // Each Close must take the top window away, or this never ends.
            while (SingletonData<PopupManager>.Instance.GetTopWindow() != null)
                Close();
        }

        // The topmost window on the screen, if it is of this type.
        public static T Top<T>() where T : class
        {
            // Null when no window is open or when the top one is of another type.
            return SingletonData<PopupManager>.Instance.GetTopWindow() as T;
        }
    }
}
