using System.Linq;
using CollectUI;
using CommonUI;
using EducationUI;
using FairyGUI;
using ShopUI;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    // The shop, the chefs and the dish book, played from the restaurant screen.
    public class ShopTests
    {
        // A player past the tutorial who levelled up to 7 and merged up to dish 6: dishes 1-2 sell for gold, 3 for an
        // ad, 4-5 for gems (ads.bytes), the upgrade offer, the chefs and the critics are unlocked; the popups closed.
        private static EducationNode Player()
        {
            EducationNode node = Game.StartPastTutorial();
            node.mainData.addExp(200);
            node.unitMgr.createFoodByReward(6, FoodSource.Compound);
            // One second lets the level-up popups open, so CloseWindows finds them and nothing
            // covers the shop.
            Game.Run(1);
            Game.CloseWindows();
            return node;
        }

        private static ShopNode OpenShop(EducationNode node)
        {
            node.shopButton.onClick.Call();
            Game.Run(1);
            return Game.Top<ShopWindow>().mainNode.mainNode;
        }

        private static FoodCellNode Dish(ShopNode shop, int id)
        {
            // Cells are ordered by dish id from 1, so dish 1 is child 0 and dish 6 is child 5.
            return (FoodCellNode)shop.list.GetChildAt(id - 1);
        }

        // dish 1 bought for gold, which brings the upgrade offer
        private static AdUpgradeFoodWindow Offer(ShopNode shop)
        {
            Dish(shop, 1).buyBtn.onClick.Call();
            Game.Run(1);
            return Game.Top<AdUpgradeFoodWindow>();
        }

        // dishes of this id on the plates, less those the kitchen made by itself meanwhile
        private static int Plated(int id)
        {
            // Kitchen-made dishes are left out because Game.Run keeps producing them, which would
            // make exact counts depend on timing.
            return DataHandler<FoodDataHandler>.Instance.foodDatas.Values.Count(f => f.id == id && f.source != FoodSource.Produce);
        }

        // the purchase is checked by the game-server stand-in off the engine's frames
        private static bool Sleep()
        {
            // The 1 ms pause gives the purchase check time between frames; returning false means
            // the wait ends only when the alert appears.
            System.Threading.Thread.Sleep(1);
            return false;
        }

        // The server's clock moves on (cooldowns are kept in its time).
        private static void Later(int seconds)
        {
            // Tests that move the clock forward move it back by the same total at the end, so
            // later tests see the usual time.
            NTPManger.Instance.ServerTime = NTPManger.Instance.time + seconds;
            // One short frame lets the shop and the HUD read the new server time.
            Game.Run(0.1f);
        }

        [Fact]
        public void TheShopSellsADishForGoldAndOneForGems()
        {
            EducationNode node = Player();
            ShopNode shop = OpenShop(node);
            Assert.Equal("gold", Dish(shop, 1).btnStatus.selectedPage);
            Assert.Equal("$ 22", Dish(shop, 1).buyBtn.title);
            Assert.Equal("gem", Dish(shop, 4).btnStatus.selectedPage);
            Assert.Equal("13", Dish(shop, 4).gemBtn.title);
            Assert.Equal("lock", Dish(shop, 6).btnStatus.selectedPage);

            // the first gold buy brings the upgrade offer; declined, the dish is bought as it was
            Dish(shop, 1).buyBtn.onClick.Call();
            Game.Run(1);
            Game.Close();
            Assert.Equal(1, Plated(1));
            // The player starts with 100 gold and dish 1 costs 22, so 100 - 22 = 78, compared to 3
            // decimals.
            Assert.Equal(78, node.mainData.getTotalGold, 3);
            // The price of a dish rises after each buy.
            Assert.NotEqual("$ 22", Dish(shop, 1).buyBtn.title);
            Dish(shop, 1).buyBtn.onClick.Call();
            Dish(shop, 4).gemBtn.onClick.Call();
            Game.Run(1);

            // The second gold buy comes within the offer's cooldown, so no offer appears.
            Assert.Null(Game.Top<AdUpgradeFoodWindow>());
            Assert.Equal(2, Plated(1));
            Assert.Equal(1, Plated(4));
            // 70 starting gems less dish 4's price of 13.
            Assert.Equal(70 - 13, node.mainData.getTotalGem);

            // a chef that a reward unlocks meanwhile leaves the dish list as it is
            node.mainData.unlockChef(DataHandler<ChefDataHandler>.Instance.chefDatas[1]);
            // The list keeps one cell per dish up to maxId even when a chef unlocks.
            Assert.Equal(node.mainData.maxId, shop.list.numItems);
        }

        [Fact]
        public void AnAdBuysAFreeDishThenCoolsDown()
        {
            EducationNode node = Player();
            // The tip shows while a free ad dish is waiting.
            Assert.True(node.shopButton.tipGraph.visible);
            ShopNode shop = OpenShop(node);
            Assert.Equal("ad", Dish(shop, 3).btnStatus.selectedPage);

            Dish(shop, 3).adBtn.onClick.Call();
            // The ad ends over several frames, so this waits for the dish window instead of
            // running a fixed time.
            Game.RunUntil(() => Game.Top<FoodInfoWindow>() != null);

            Assert.Equal("Pancakes", Game.Top<FoodInfoWindow>().mainNode.upgradeFoodNameLabel.text);
            Assert.Equal(1, Plated(3));
            // The ad buy costs no gold: still 100.
            Assert.Equal(100, node.mainData.getTotalGold, 3);
            Assert.Equal("gold", Dish(shop, 3).btnStatus.selectedPage);
            Assert.False(node.shopButton.tipGraph.visible);
            // After 200 s the dish is still in cooldown, and by 300 s it is back. Later(-300)
            // undoes 200 + 100.
            Later(200);
            Assert.Equal("gold", Dish(shop, 3).btnStatus.selectedPage);
            Later(100);
            Assert.Equal("ad", Dish(shop, 3).btnStatus.selectedPage);
            Assert.True(node.shopButton.tipGraph.visible);
            Later(-300);
        }

        [Fact]
        public void TheUpgradeOfferGivesAHigherDishForGemsOrAnAd()
        {
            EducationNode node = Player();
            ShopNode shop = OpenShop(node);
            AdUpgradeFoodWindow offer = Offer(shop);
            // Dish 1 is offered as dish 4: the gem upgrade below plates a dish 4 and no dish 1.
            Assert.Equal("Fried Egg", offer.mainNode.foodNameLabel.text);
            Assert.Equal("Salad", offer.mainNode.upgradeFoodNameLabel.text);

            offer.mainNode.gemBtn.onClick.Call();
            Game.Run(1);
            // Page 1 is the one shown after the upgrade is granted.
            Assert.Equal(1, offer.mainNode.status.selectedIndex);
            Game.Close();
            Assert.Equal(70 - 10, node.mainData.getTotalGem);
            // The gold for dish 1 was already paid (100 - 22), and the upgrade adds no gold cost.
            Assert.Equal(78, node.mainData.getTotalGold, 3);
            Assert.Equal(1, Plated(4));
            Assert.Equal(0, Plated(1));

            // 600 s clears the offer's cooldown, so the next gold buy of dish 1 brings the offer
            // again.
            Later(600);
            offer = Offer(shop);
            offer.mainNode.adBtn.onClick.Call();
            Game.RunUntil(() => offer.mainNode.status.selectedIndex == 1);
            Game.Close();
            Assert.Equal(2, Plated(4));
            Assert.Equal(0, Plated(1));
            // The ad upgrade costs no gems: still 70 - 10 from the gem upgrade.
            Assert.Equal(70 - 10, node.mainData.getTotalGem);

            // an ad closed before its end gives nothing and keeps the offer; declined, the dish is bought as it was
            Later(600);
            offer = Offer(shop);
            Fyber.AdUnit.closeNextEarly = true;
            offer.mainNode.adBtn.onClick.Call();
            Game.Run(1);
            Assert.Equal(0, offer.mainNode.status.selectedIndex);
            Game.Close();
            Assert.Equal(2, Plated(4));
            Assert.Equal(1, Plated(1));

            // gems take no upgrade that fails (every plate full meanwhile), and are not spent
            Later(600);
            offer = Offer(shop);
            // Plates are filled with dish 2, so the counts of dishes 1 and 4 stay as they were,
            // until no plate is free.
            while (node.unitMgr.createFoodByOperate(2, FoodSource.Buy)) { }
            offer.mainNode.gemBtn.onClick.Call();
            Game.Run(1);
            Assert.Equal(0, offer.mainNode.status.selectedIndex);
            Assert.Equal(70 - 10, node.mainData.getTotalGem);
            Assert.Equal(2, Plated(4));
            // -1800 = 3 × 600 undoes the three jumps above.
            Later(-1800);
        }

        [Fact]
        public void AHiredChefRaisesTheIncomeAndShowsItsCard()
        {
            EducationNode node = Player();
            ShopNode shop = OpenShop(node);
            // Switches the list from dishes to chefs, and Leo is its first cell.
            shop.epocureTapBtn.onClick.Call();
            Game.Run(1);
            ChefCellNode leo = (ChefCellNode)shop.list.GetChildAt(0);
            Assert.Equal("Chef Leo", leo.nameLabel.text);
            Assert.Equal("gem", leo.btnStatus.selectedPage);
            Assert.Equal("+10%", leo.allDishesRaisedCountLabel.text);

            leo.gemBtn.onClick.Call();
            Game.Run(1);
            Assert.Equal("hire", leo.btnStatus.selectedPage);
            Assert.Equal(70 - 30, node.mainData.getTotalGem);
            Assert.Equal(ChefStatus.Unlock, DataHandler<ChefDataHandler>.Instance.chefDatas[1].status);
            // +10% on a base multiple of 1 gives 1.1.
            Assert.Equal(1.1f, node.mainData.multipleGold, 4);

            // closing the shop shows the new chef's card, and the chef joins the HUD, whose icon shows it again
            Game.Close();
            Assert.Equal("Chef Leo", Game.Top<GastronomeWindow>().mainNode.mainNode.titleNode.text);
            Game.Close();
            Assert.Null(Game.Top<GastronomeWindow>());
            // Slot 0 of the HUD's chef list is the Facebook one, so the hired chef is in slot 1.
            node.gastronomeList.onClickItem.Call(node.gastronomeList.GetChildAt(1));
            Game.Run(1);
            GastronomeInfoUI.GastronomeNode card = Game.Top<GastronomeWindow>().mainNode.mainNode;
            Assert.Equal("chef", card.status.selectedPage);
            Assert.Equal("Chef Leo", card.titleNode.text);
            Assert.Equal("+10%", card.allDishesRaisedCountLabel.text);
        }

        [Fact]
        public void TappingACriticShowsItsCard()
        {
            Player();
            // Restarts from the player's saved game, so the critics come as they do at a normal
            // start.
            EducationNode node = Game.Start(UnityEngine.Application.persistentDataPath);
            // 61 s is enough for a critic to sit on a plate, and First below depends on that.
            Game.Run(61);
            Gourmet critic = node.unitMgr.plates.Select(p => p.gourmet).First(g => g != null);

            critic.node.onTouchBegin.Call();
            Game.Run(1);

            GastronomeInfoUI.GastronomeNode card = Game.Top<GastronomeWindow>().mainNode.mainNode;
            Assert.Equal("gourmet", card.status.selectedPage);
            Assert.Equal("Food Critic", card.titleNode.text);
            Assert.Equal("Get +2", card.adsBtn.title);
            Assert.True(node.mainData.gourmetStayDelay > 0);

            // a new start leaves no old restaurant running to end this critic's stay
            Game.Start(UnityEngine.Application.persistentDataPath);
            Game.Run(31);
        }

        [Fact]
        public void TheDishBookPaysEachMadeDishsGemsOnce()
        {
            EducationNode node = Player();
            // Index 1 means there are unclaimed dish book rewards. After every claim it turns 0.
            Assert.Equal(1, node.handbookBtn.activateStatus.selectedIndex);
            node.handbookBtn.onClick.Call();
            Game.Run(1);
            CollectCommonNode main = (CollectCommonNode)Game.Top<CollectWindow>().mainNode.mainNode.list.GetChildAt(0);
            Assert.Equal("My Restaurant", main.titleNode.titleLabel.text);
            string[] pages = Enumerable.Range(0, 7).Select(i => ((CollectIemNode)main.list.GetChildAt(i)).status.selectedPage).ToArray();
            // Dish 1 is already claimed, dishes 2-6 are made and unclaimed, and dish 7 is not yet
            // made.
            Assert.Equal(new[] { "got", "get", "get", "get", "get", "get", "lock" }, pages);

            GObject dish2 = main.list.GetChildAt(1);
            main.list.onClickItem.Call(dish2);
            // A second tap on a claimed dish pays nothing: only +2.
            main.list.onClickItem.Call(dish2);
            Assert.Equal(70 + 2, node.mainData.getTotalGem);
            Assert.Equal("got", ((CollectIemNode)dish2).status.selectedPage);
            for (int i = 2; i < 7; i++)
                main.list.onClickItem.Call(main.list.GetChildAt(i));
            Game.Close();

            // Dishes 2-5 pay 2 gems each and dish 6 pays 5: 70 + 8 + 5 = 83. The locked dish 7
            // pays nothing.
            Assert.Equal(70 + 2 * 4 + 5, node.mainData.getTotalGem);
            Assert.True(DataHandler<CollectDataHandler>.Instance.getClaimFoodReward("food6"));
            Assert.Equal(0, node.handbookBtn.activateStatus.selectedIndex);
        }

        // Too little gold greys the gold button; too few gems open the gem store, where bought gems bring the thank-you
        // alert; full plates refuse the buy with the game's notice.
        [Fact]
        public void ShortGoldGemsOrPlatesAreHandled()
        {
            EducationNode node = Player();
            // 100 - 90 leaves 10 gold, under dish 1's 22. 70 - 65 leaves 5 gems, under dish 4's
            // 13.
            node.mainData.costGold(90);
            node.mainData.costGem(65);
            ShopNode shop = OpenShop(node);
            Assert.False(Dish(shop, 1).buyBtn.enabled);

            Dish(shop, 4).gemBtn.onClick.Call();
            Game.Run(1);
            Assert.Equal(0, Plated(4));
            Assert.Equal(5, node.mainData.getTotalGem);
            ShopProductWindow store = Game.Top<ShopProductWindow>();
            UnityPurchasing.LetNextPurchasePay();
            store.mainNode.list.onClickItem.Call(store.mainNode.list.GetChildAt(0));
            Game.RunUntil(() => Game.Top<SimpleAlertWindow>() != null || Sleep());
            Assert.Equal("BUY SUCCESS! YOU ARE THE REAL TYCOON!", Game.Top<SimpleAlertWindow>().mainNode.contentNode.contentLabel.text);
            Game.Top<SimpleAlertWindow>().ConfirmButton.onClick.Call();
            Game.Run(1);
            // Confirming the alert leaves the gem store open under it.
            Assert.Same(store, Game.Top<ShopProductWindow>());
            Game.Close();
            Assert.True(node.mainData.getTotalGem > 5);

            // Buys dish 1 until no plate is free.
            while (node.unitMgr.createFoodByOperate(1, FoodSource.Buy)) { }
            Dish(shop, 4).gemBtn.onClick.Call();
            // The refusal happens at once, with no frame run.
            Assert.Equal(0, Plated(4));
            Assert.Contains(GRoot.inst.GetChildren(), c => c is NoticeInformationNode n && n.infoNode.titleLabel.text == "All plates are full");
        }
    }
}
