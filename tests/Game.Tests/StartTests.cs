/*
 * Starts the game through the Game test helper and checks a new save: the starting gold in the
 * resource cache and on the HUD, level 1, and the guide layer holding control. A second start on
 * the first save's data path must keep the same user id and the gold added in between.
 */
using EducationUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        // A new save: the restaurant's HUD shows resource.json's starting gold, and guide 1 takes control.
        [Fact]
        public void NewPlayerReachesTheRestaurantWithTheStartingGold()
        {
            EducationNode node = Game.Start();

            // Resource id 1 is the gold, and its cached count is the starting amount from a new
            // save.
            Assert.Equal(100, DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).count);
            Assert.Equal("$ 100", node.userLevelNode.totalGoldLabel.text);
            Assert.Equal("1", node.userLevelNode.levelLabel.text);
            Assert.True(Global.Instance.GuideLayer.visible);
            Assert.Equal(GlobalControlType.Guide, Global.Instance.controlType);
        }

        [Fact]
        public void ASecondStartLogsTheSamePlayerInWithItsProgress()
        {
            EducationNode node = Game.Start();
            // The data path is read before the restart and passed to the second Game.Start, so it
            // reopens this save.
            string save = Application.persistentDataPath;
            string userId = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId;
            node.mainData.addGold(500);

            node = Game.Start(save);

            Assert.Equal(userId, DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId);
            // The HUD shows 100 starting gold plus the 500 added, which is 600.
            Assert.Equal("$ 600", node.userLevelNode.totalGoldLabel.text);
        }
    }
}
