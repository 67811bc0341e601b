/*
 * Checks that a value set through the user-defaults handler survives a forced save and a reload of
 * player prefs, and that the save is written as PlayerPrefs.json.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class SaveTests
    {
        [Fact]
        public void UserDataIsReadBackAtANewStart()
        {
            // A fresh random folder means no earlier run's save can supply the value.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
            UserDefaultsDataHandler.Instance.SetUserData("AppVersion", "1.2.3");
            PlayerPrefsUtils.ForceSave();

            PlayerPrefs.Reload();
            UserDefaultsDataHandler.Instance.ReloadUserData();

            Assert.Equal("1.2.3", UserDefaultsDataHandler.Instance.GetUserDataString("AppVersion"));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
        }
    }
}
