using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests
    {
        // As LoadingNode.CorReloadConfig: module.json first, then every module's config in its order.
        internal static void LoadConfigs()
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
            ConfigHandler<ModuleManager>.Instance.LoadConfig();
            Assert.True(ConfigHandler<ModuleManager>.Instance.configLoaded);
            foreach (IConfigHandler handler in ConfigHandler<ModuleManager>.Instance.moduleConfigs.getValuesList())
            {
                handler.LoadConfig();
                Assert.True(handler.configLoaded, handler.ToString());
            }
        }

        [Fact]
        public void EveryConfigLoadsWithoutError()
        {
            var errors = new List<string>();
            System.Action<LogType, string> onLog = (type, text) =>
            {
                if (type == LogType.Error || type == LogType.Exception)
                    errors.Add(text);
            };
            UnityEngine.Logger.messageLogged += onLog;
            try
            {
                LoadConfigs();
                ConfigHandler<ModuleManager>.Instance.ReloadGameData();
            }
            finally
            {
                UnityEngine.Logger.messageLogged -= onLog;
            }

            Assert.Empty(errors);
            // the modules whose data EducationData saves by name
            foreach (string module in new[] { "user", "unlockSystem", "resource", "plate", "food", "speedup", "chef", "gourmet", "event", "collect" })
                Assert.True(ConfigHandler<ModuleManager>.Instance.moduleDatas.ContainsKey(module), module);
        }

        [Fact]
        public void NewPlayerTablesAreSeededFromInitData()
        {
            LoadConfigs();
            ConfigHandler<ModuleManager>.Instance.ReloadGameData();

            GameUserData user = DataHandler<UserDataHandler>.Instance.GameUserData;
            Assert.Equal(1, user.userLevel);
            Assert.Equal(0, user.exp);
            Assert.Equal(100, DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).count);
            Assert.Equal(50, DataHandler<ResourceDataHandler>.Instance.GetCacheData(2).count);
            Assert.True(PlayerPrefs.HasKey("user") && PlayerPrefs.HasKey("resource"));
        }

        [Fact]
        public void DishPriceRisesWithEachPurchase()
        {
            LoadConfigs();
            ConfigHandler<ModuleManager>.Instance.ReloadGameData();
            SingletonData<SettingManager>.Instance.currentSceneName = EduScene.Main;
            EducationData mainData = new EducationData();
            mainData.preload();

            // food.bytes: base cost 10 x rate 2.2 for dish 1, then x extraCost 1.08 for each dish 1 bought
            Assert.Equal(22, mainData.getFoodCost(1), 3);
            mainData.addFood(mainData.getNextFoodData(1, FoodSource.Buy), FoodSource.Buy);
            mainData.addFood(mainData.getNextFoodData(1, FoodSource.Buy), FoodSource.Buy);
            Assert.Equal(22 * 1.08 * 1.08, mainData.getFoodCost(1), 3);
            mainData.stop();
        }
    }
}
