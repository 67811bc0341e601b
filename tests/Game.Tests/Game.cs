using System;
using System.IO;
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
            return Start(Application.persistentDataPath);
        }

        // Starts the game on this save folder (a new one by default) and runs it until the restaurant is up.
        // After the first start, a start is the game's own restart: back to the loading scene, all data reloaded.
        public static EducationNode Start(string saveFolder = null)
        {
            saveFolder = saveFolder ?? NewSaveFolder();
            if (!_started)
            {
                _started = true;
                Program.Start(saveFolder);
            }
            else
            {
                PlayerPrefsUtils.ForceSave();
                // no guide starts in the restaurant going down (an earlier test may have swapped the data under it);
                // then what a new process starts with: the main restaurant, and the player in control
                Global.Instance.controlType = GlobalControlType.Guide;
                SingletonData<SettingManager>.Instance.currentSceneName = EduScene.Main;
                Application.persistentDataPath = saveFolder;
                Global.Instance.ReloadGame(true);
                RunUntil(() => EducationNode.Instance == null);
                Global.Instance.controlType = GlobalControlType.User;
            }
            RunUntil(() => EducationNode.Instance != null && EducationController.eduPanel != null);
            Run(1f);
            return EducationNode.Instance;
        }

        public static void Run(float seconds)
        {
            Engine.Run(seconds, Program.FrameTime);
        }

        public static void RunUntil(Func<bool> done, float maxSeconds = 60f)
        {
            for (float t = 0; !done(); t += Program.FrameTime)
            {
                Assert.True(t < maxSeconds, "timed out");
                Engine.RunFrame(Program.FrameTime);
            }
        }

        // The topmost window on the screen, if it is of this type.
        public static T Top<T>() where T : class
        {
            return SingletonData<PopupManager>.Instance.GetTopWindow() as T;
        }
    }
}
