/*
 * Plays the gold flows through the UI: selling carried fish, shop buys and equips, in-app items
 * and rewarded ads, upgrades, the not-enough-gold window, the animated gold text, escape and
 * option toggles. Each test starts a player through GameRun, calls the handlers a player would
 * press, and advances the game with GameRun.run. It then checks the shared User state and the text
 * that GameRun.screen dumps. Tests that keep the save string from startPlayer call restart with it
 * and assert again, so a value counts only once it has survived a reload.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The gold jobs (selling, the shop, upgrades) and the option window, driven through the UI handlers.</summary>
    public class ShopJobTests
    {
        /// <summary>
        /// Read from the singleton on each access rather than cached, so it reflects whatever User
        /// the singleton holds after a restart.
        /// </summary>
        static User user { get { return NonMonoSingleton<User>.instance; } }

        static T row<T>(eTable table, int id) where T : TableRow
        {
            // Tables are looked up by int, hence the cast from eTable.
            return NonMonoSingleton<GameTableManager>.instance.getRow<T>((int)table, id);
        }

        static T open<T>(System.Action onButton) where T : Component
        {
            // Runs the handler, then one game second so the window can open. Given a no-op action,
            // it just waits for a window an earlier step opened, such as the confirmation after
            // onSellAll; a failure message carries the screen dump.
            onButton();
            GameRun.run(1);
            var window = GameRun.ui<T>();
            Assert.True(window != null, typeof(T).Name + " is not open: " + GameRun.screen());
            return window;
        }

        static void restart(string save)
        {
            // Quits the running game, then starts again from the save string, so everything
            // asserted afterwards was reloaded from it.
            Application.Quit();
            GameRun.start(save);
        }

        #region jobs
        [Fact]
        public void sellingTheCarriedFishAddsTheirPriceToGoldAndEmptiesTheCarry()
        {
            string save = GameRun.startPlayer();
            user.userCarry.addFish(1);
            user.userCarry.addFish(3);
            long gold = user.userCurrency.gold;
            // The expected sale is the sum of the two fish rows' prices, checked first as the
            // carry window's price text.
            int price = row<FishRow>(eTable.Fish, 1).price + row<FishRow>(eTable.Fish, 3).price;

            var carry = open<UICarryWindow>(GameRun.ui<UIPlayBottom>().onOpenCarryWindow);
            Assert.Contains("m_textPrice: " + price, GameRun.screen());
            // Selling asks first; gold and carry change only after the message window's yes.
            carry.onSellAll();
            open<UIMessageWindow>(() => { }).onClickYes();
            GameRun.run(1);

            Assert.Equal(gold + price, user.userCurrency.gold);
            Assert.Equal(0, user.userCarry.count);
            Assert.Contains("m_carryText: 0/", GameRun.screen());
            restart(save);
            Assert.Equal(gold + price, user.userCurrency.gold);
            Assert.Equal(0, user.userCarry.count);
        }

        [Fact]
        public void theShopSellsAndEquipsAnOptionItemABoatAndACrew()
        {
            string save = GameRun.startPlayer();
            user.userCurrency.increaseGold(5000);
            long gold = user.userCurrency.gold;

            var shop = open<UIShopWindow>(GameRun.ui<UIPlayBottom>().onOpenShopWindow);
            shop.uiOptionItemLayoutGroup.getItemByTableId(eAbilityType.BaitGuard, 1).onBuy();
            // The shop lists no Fish items, so there is no row for one.
            Assert.Null(shop.uiOptionItemLayoutGroup.getItemByTableId(eAbilityType.Fish, 5));
            shop.onTabBoat();
            // Index 1 in the boat list is boat 2, whose price is counted in spent below; crew
            // index 1 is likewise crew 2.
            var boat = shop.uiBoatLayoutGroup.GetComponentsInChildren<UIBoatLayoutGroupItem>()[1];
            boat.onBuy();
            // A tenth of a second lets the bought item refresh before its equip button is checked.
            GameRun.run(0.1f);
            Assert.True(boat.transform.Find("m_objEquipButton").gameObject.activeSelf, "no equip button on the bought boat");
            boat.onEquip();
            shop.onTabCrew();
            var crew = shop.uiCrewLayoutGroup.GetComponentsInChildren<UICrewLayoutGroupItem>()[1];
            crew.onBuy();
            crew.onEquip();
            GameRun.run(2);
            // The acquire toasts close by themselves over the shop, which stops the scaled time.
            Assert.Equal(new[] { "UIShopWindow" }, GameUIManager.instance.getWindowNames());

            // Three purchases: option item 1, boat 2 and crew 2. The carry text then shows boat
            // 2's capacity, which confirms the equip took effect.
            long spent = row<OptionItemRow>(eTable.OptionItem, 1).price + row<BoatRow>(eTable.Boat, 2).price + row<CrewRow>(eTable.Crew, 2).price;
            Assert.Equal(gold - spent, user.userCurrency.gold);
            Assert.Contains("m_carryText: 0/" + row<BoatRow>(eTable.Boat, 2).carry, GameRun.screen());
            restart(save);
            Assert.Equal(gold - spent, user.userCurrency.gold);
            Assert.Equal(1, user.userOptionItem.getCount(1));
            Assert.True(user.userOptionItem.isEquip(1));
            Assert.Equal(2, user.userBoat.equipId);
            Assert.Equal(2, user.userCrew.equipId);
        }

        [Fact]
        public void theStoreRefusesEveryInAppPurchaseAndGrantsNothing()
        {
            GameRun.startPlayer();
            long gold = user.userCurrency.gold;

            var shop = open<UIShopWindow>(GameRun.ui<UIPlayInfo>().onOpenShopWindow);
            var items = shop.GetComponentsInChildren<UIShopInAppLayoutGroupItem>();
            Assert.NotEmpty(items);
            // Every in-app item is pressed; after a second none is granted, no ad removal is set
            // and only the shop window remains open.
            foreach (var item in items) item.onClick();
            GameRun.run(1);

            Assert.Equal(gold, user.userCurrency.gold);
            Assert.False(user.userInfo.isNoAds);
            Assert.Equal(new[] { "UIShopWindow" }, GameUIManager.instance.getWindowNames());
        }

        [Fact]
        public void theFreeGoldAdRewardsOnceThenItsCooldownBlocksItAcrossARestart()
        {
            string save = GameRun.startPlayer();
            long gold = user.userCurrency.gold;
            // The gain comes from the reward row linked to shop row 1, so any amount from its
            // minCount to its maxCount passes.
            var reward = row<RewardRow>(eTable.Reward, row<ShopRow>(eTable.Shop, 1).rewardId);

            var ad = open<UIShopWindow>(GameRun.ui<UIPlayInfo>().onOpenShopWindow).GetComponentsInChildren<UIShopAdsLayoutGroupItem>()[0];
            ad.onClick();
            GameRun.run(1);
            Assert.InRange(user.userCurrency.gold - gold, reward.minCount, reward.maxCount);
            // One second after the watch, the remaining-time text starts with 04:5; a second click
            // during this cooldown grants nothing.
            Assert.Contains("m_textRemainTime: 04:5", GameRun.screen());
            gold = user.userCurrency.gold;
            ad.onClick();
            Assert.Equal(gold, user.userCurrency.gold);

            // After the restart the cooldown is still running, as the unchanged gold and the text
            // starting with 04: show.
            restart(save);
            GameRun.run(1);
            open<UIShopWindow>(GameRun.ui<UIPlayInfo>().onOpenShopWindow).GetComponentsInChildren<UIShopAdsLayoutGroupItem>()[0].onClick();
            GameRun.run(1);
            Assert.Equal(gold, user.userCurrency.gold);
            Assert.Contains("m_textRemainTime: 04:", GameRun.screen());
        }

        [Fact]
        public void upgradingTheRodReelAndLinePaysGoldAndRaisesEachLevel()
        {
            string save = GameRun.startPlayer();
            user.userCurrency.increaseGold(5000);
            // Prices are read at level 1 before upgrading, so the expected gold subtracts the
            // three first-step prices.
            long gold = user.userCurrency.gold - user.userRod.upgradePrice - user.userReel.upgradePrice - user.userFishLine.upgradePrice;

            var box = open<UIBoxMenuWindow>(GameRun.ui<UIPlayBottom>().onOpenBoxMenuWindow);
            var upgrade = open<UIUpgradeWindow>(box.onOpenUpgradeWindow);
            upgrade.onUpgradeRod();
            upgrade.onUpgradeReel();
            upgrade.onUpgradeFishLine();
            GameRun.run(1);

            Assert.Equal(gold, user.userCurrency.gold);
            Assert.Contains("m_textRodLevel: Lv.2", GameRun.screen());
            restart(save);
            Assert.Equal(gold, user.userCurrency.gold);
            Assert.Equal(new[] { 2, 2, 2 }, new[] { user.userRod.level, user.userReel.level, user.userFishLine.level });
        }

        [Fact]
        public void withoutTheGoldAnUpgradeOrABuyOpensTheShortfallAndChangesNothing()
        {
            GameRun.startPlayer();
            // Leaves exactly 50 gold, so each shortfall shown is the price minus 50.
            user.userCurrency.decreaseGold(user.userCurrency.gold - 50);

            var upgrade = open<UIUpgradeWindow>(open<UIBoxMenuWindow>(GameRun.ui<UIPlayBottom>().onOpenBoxMenuWindow).onOpenUpgradeWindow);
            upgrade.onUpgradeRod();
            open<UINotEnoughGoldWindow>(() => { });
            Assert.Contains("m_textGold: " + (user.userRod.upgradePrice - 50), GameRun.screen());
            // Closes the shortfall and upgrade windows so the shop can open from the play bar.
            GameRun.closeWindows();

            var shop = open<UIShopWindow>(GameRun.ui<UIPlayBottom>().onOpenShopWindow);
            shop.onTabBoat();
            shop.uiBoatLayoutGroup.GetComponentsInChildren<UIBoatLayoutGroupItem>()[1].onBuy();
            open<UINotEnoughGoldWindow>(() => { });
            // Here the expected amount goes through intComma, as the window shows it.
            Assert.Contains("m_textGold: " + (row<BoatRow>(eTable.Boat, 2).price - 50).intComma(), GameRun.screen());

            // Neither attempt paid or granted anything: gold, rod level and boat 2 ownership are
            // unchanged.
            Assert.Equal(50, user.userCurrency.gold);
            Assert.Equal(1, user.userRod.level);
            Assert.False(user.userBoat.isAcquired(2));
        }

        [Fact]
        public void theGoldOnScreenCountsUpToTheNewValueAfterAGain()
        {
            GameRun.startPlayer();
            var counter = GameRun.ui<GoldTextCounterListener>();
            Assert.True(counter != null, "no gold text on screen: " + GameRun.screen());
            var text = counter.GetComponent<Text>();
            long gold = user.userCurrency.gold;
            Assert.Equal(gold.longComma(), text.text);

            user.userCurrency.increaseGold(1000);
            GameRun.run(0.1f);
            // Commas are stripped before parsing. A tenth of a second in, the text lies strictly
            // between the old and new totals, and one second later it shows the new total.
            long shown = long.Parse(text.text.Replace(",", ""));
            Assert.InRange(shown, gold + 1, gold + 999);
            GameRun.run(1);
            Assert.Equal((gold + 1000).longComma(), text.text);
        }

        [Fact]
        public void escapeClosesTheLastWindowUnlessItBlocksEscape()
        {
            GameRun.startPlayer();
            open<UIOptionWindow>(GameRun.ui<UIPlayTop>().onOpenOptionWindow);
            pressEscape();
            Assert.Equal(0, GameUIManager.instance.windowCount);

            // With the game paused, the pause window opens within half a second, and an escape
            // then leaves it open.
            EngineLoop.SetPaused(true);
            GameRun.run(0.5f);
            pressEscape();
            Assert.NotNull(GameRun.ui<UIPauseWindow>());
        }

        static void pressEscape()
        {
            // The key is held for exactly one engine step so escape registers once, then released
            // before the game runs on.
            Input.SetKey(KeyCode.Escape, true);
            EngineLoop.Step();
            Input.SetKey(KeyCode.Escape, false);
            GameRun.run(1);
        }

        [Fact]
        public void optionTogglesAreSavedAcrossARestart()
        {
            string save = GameRun.startPlayer();
            // With no gold, every rod upgrade in outputOfAShortfall falls short, which that helper
            // needs to reach its window.
            user.userCurrency.decreaseGold(user.userCurrency.gold);
            var options = open<UIOptionWindow>(GameRun.ui<UIPlayTop>().onOpenOptionWindow);
            options.onBgm();
            options.onSE();
            options.onVibration();
            Assert.Contains("m_textBgm: Off", GameRun.screen());
            // With vibration off the shortfall prints no vibration line; after vibration is turned
            // back on below, a "[Vibration] Warning" line appears.
            Assert.DoesNotContain("[Vibration]", outputOfAShortfall());

            restart(save);
            // All three toggles read false after the reload, and turning vibration back on leaves
            // SE off.
            Assert.Equal(new[] { false, false, false }, new[] { user.userInfo.isActiveBgm, user.userInfo.isActiveSE, user.userInfo.isActiveVibration });
            GameRun.run(1);
            open<UIOptionWindow>(GameRun.ui<UIPlayTop>().onOpenOptionWindow).onVibration();
            Assert.Contains("m_textSE: Off", GameRun.screen());
            Assert.Contains("[Vibration] Warning", outputOfAShortfall());
        }

        /// <summary>What the game prints while a rod upgrade it can't pay for opens the shortfall window.</summary>
        static string outputOfAShortfall()
        {
            // Closes open windows first so the box menu opens from the play bar; printed returns
            // what the game wrote during the action.
            GameRun.closeWindows();
            return GameRun.printed(() =>
            {
                open<UIUpgradeWindow>(open<UIBoxMenuWindow>(GameRun.ui<UIPlayBottom>().onOpenBoxMenuWindow).onOpenUpgradeWindow).onUpgradeRod();
                open<UINotEnoughGoldWindow>(() => { });
            });
        }
        #endregion

        #region rules
        [Fact]
        public void aHookIsBoughtOnlyOnceTheChangeIsAgreedAndReplacesTheEquippedHook()
        {
            GameRun.startPlayer();
            user.userCurrency.increaseGold(5000);
            long gold = user.userCurrency.gold;
            var items = open<UIShopWindow>(GameRun.ui<UIPlayBottom>().onOpenShopWindow).uiOptionItemLayoutGroup;

            items.getItemByTableId(eAbilityType.BaitGrade, 3).onBuy();
            // Saying no to the confirmation spends nothing and grants no item 3; the same buy with
            // yes goes through.
            open<UIMessageWindow>(() => { }).onClickNo();
            GameRun.run(1);
            Assert.Equal(gold, user.userCurrency.gold);
            Assert.Equal(0, user.userOptionItem.getCount(3));

            items.getItemByTableId(eAbilityType.BaitGrade, 3).onBuy();
            open<UIMessageWindow>(() => { }).onClickYes();
            GameRun.run(1);
            // Buying grade 4 while grade 3 is equipped asks again; after yes both prices are paid
            // and 4 replaces 3 as the equipped item.
            items.getItemByTableId(eAbilityType.BaitGrade, 4).onBuy();
            open<UIMessageWindow>(() => { }).onClickYes();
            GameRun.run(1);
            Assert.Equal(gold - row<OptionItemRow>(eTable.OptionItem, 3).price - row<OptionItemRow>(eTable.OptionItem, 4).price, user.userCurrency.gold);
            Assert.True(user.userOptionItem.isEquip(4));
            Assert.False(user.userOptionItem.isEquip(3));
        }

        [Fact]
        public void anEmptyCarryAsksNothingAndASaleAddsTheEquippedCrewsBonus()
        {
            GameRun.startPlayer();
            var carry = open<UICarryWindow>(GameRun.ui<UIPlayBottom>().onOpenCarryWindow);
            // With nothing carried, selling opens no confirmation window.
            carry.onSellAll();
            GameRun.run(1);
            Assert.Null(GameRun.ui<UIMessageWindow>());

            user.userCrew.acquire(3);
            user.userCrew.equip(3);
            user.userCarry.addFish(1);
            user.userCarry.addFish(3);
            long gold = user.userCurrency.gold;
            int price = row<FishRow>(eTable.Fish, 1).price + row<FishRow>(eTable.Fish, 3).price;
            carry.onSellAll();
            open<UIMessageWindow>(() => { }).onClickYes();
            GameRun.run(1);
            // The crew bonus scales the whole sale and is truncated to int: e.g. a price of 30 and
            // a rate of 0.1 give 33.
            Assert.Equal(gold + (int)(price * (1 + row<CrewRow>(eTable.Crew, 3).goldBonusRate)), user.userCurrency.gold);
        }

        [Fact]
        public void aPartAtTheTopOfItsChainReadsMaxAndCostsNothing()
        {
            GameRun.startPlayer();
            while (!user.userReel.isMaxLevel()) user.userReel.upgrade();
            long gold = user.userCurrency.gold;
            int level = user.userReel.level;

            var upgrade = open<UIUpgradeWindow>(open<UIBoxMenuWindow>(GameRun.ui<UIPlayBottom>().onOpenBoxMenuWindow).onOpenUpgradeWindow);
            // At the top the price text reads the Max string, and pressing upgrade changes neither
            // gold nor level and opens no shortfall window.
            Assert.True(GameRun.screen().Contains("m_textReelPrice: " + StringHelper.get(eString.Max)), GameRun.screen());
            upgrade.onUpgradeReel();
            GameRun.run(1);
            Assert.Equal(gold, user.userCurrency.gold);
            Assert.Equal(level, user.userReel.level);
            Assert.Null(GameRun.ui<UINotEnoughGoldWindow>());
        }

        [Fact]
        public void anAdWithoutACooldownRewardsEveryWatch()
        {
            GameRun.startPlayer();
            long gold = user.userCurrency.gold;
            var shopRow = row<ShopRow>(eTable.Shop, 2);
            // Shop row 2's ad has a zero interval, so no cooldown stops the second watch; each
            // grant is expected to equal the reward row's maxCount.
            Assert.Equal(0, row<AdsSystemRow>(eTable.AdsSystem, shopRow.adsSystemId).intervalTime);

            var ad = open<UIShopWindow>(GameRun.ui<UIPlayInfo>().onOpenShopWindow).GetComponentsInChildren<UIShopAdsLayoutGroupItem>()[1];
            ad.onClick();
            ad.onClick();
            GameRun.run(1);
            Assert.Equal(gold + 2 * row<RewardRow>(eTable.Reward, shopRow.rewardId).maxCount, user.userCurrency.gold);
        }
        #endregion
    }
}
