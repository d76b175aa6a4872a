/*
 * Checks the progress kept between casts: aquarium slots, the safe and sales, quests, maps,
 * chests, the daily reserve and the login streak. Each test boots a player, calls the handlers of
 * UI items on the canvas, and reads the outcome from user data and the screen text. Saved states
 * that other jobs make are either created through the user API or written straight into the save
 * with UserDataSerializer. GameRun.start on the same file then boots a fresh engine that reads
 * them. Helpers list components on the canvas, test which scene is loaded, enter the aquarium and
 * parse a number off the screen.
 */
using System;
using System.Linq;
using NLib;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The aquarium, quest, map, chest and daily jobs, each through the UI handlers its buttons call
    /// on a booted game. States other jobs make are set up through the user API; hours that have to
    /// pass are set as saved times, then the game restarts on the same save.
    /// </summary>
    public class ProgressJobTests
    {
        /// <summary>
        /// Read on each use, so after GameRun.start it reaches the new boot's user.
        /// </summary>
        private static User user { get { return User.instance; } }

        /// <summary>
        /// Every component of T under the canvas, in the order GetComponentsInChildren gives;
        /// GameRun.ui returns only the last of them.
        /// </summary>
        private static T[] all<T>() where T : Component
        {
            return GameUIManager.instance.getCanvas().GetComponentsInChildren<T>();
        }

        /// <summary>
        /// True only when no load is running and the current scene is the one asked for; GameScene
        /// as the out type accepts any scene.
        /// </summary>
        private static bool isIn(eScene scene)
        {
            return !GameSceneManager.instance.isLoading && GameSceneManager.instance.tryGetCurrentScene(scene, out GameScene _);
        }

        private static AquariumScene enterAquarium()
        {
            // Opens the aquarium from the play screen and waits up to 30 seconds for the scene,
            // then gives it one more second before returning it.
            GameRun.ui<UIPlayBottom>().onOpenAquarium();
            Assert.True(GameRun.until(() => isIn(eScene.Aquarium), 30), GameRun.screen());
            GameRun.run(1);
            return GameSceneManager.instance.getCurrentScene<AquariumScene>();
        }

        private static int[] swimming(AquariumScene scene)
        {
            // The ids are sorted, so a comparison does not depend on the order in which the fish
            // were placed.
            return scene.mapMgr.getFieldMap<AquariumFieldMap>().GetComponentsInChildren<Fish>().Select(f => f.tableId).OrderBy(id => id).ToArray();
        }

        /// <summary>The number a text on screen shows.</summary>
        private static long shown(string textName)
        {
            // Takes the first screen line that names the text and parses the number after its
            // first colon with commas removed, so "m_textGold: 1,234" gives 1234.
            string line = GameRun.screen().Split('\n').First(l => l.Contains(textName + ":"));
            return long.Parse(line.Substring(line.IndexOf(':') + 1).Replace(",", ""));
        }

        private static void backToFishing()
        {
            // Up to 30 seconds for the Play scene with fishing Idle; the screen is printed if it
            // does not come.
            Assert.True(GameRun.until(() => GameRun.isPlaying() && GameRun.fishingState() == FishingStateMachine.eCase.Idle, 30), GameRun.screen());
        }

        #region aquarium
        [Fact]
        public void carriedFishGoToTheFreeSlotsAndSwimInTheAquarium()
        {
            string save = GameRun.startPlayer();
            // Four fish go into the net, in the order 3, 1, 7, 2, against an aquarium of three
            // slots.
            foreach (int id in new[] { 3, 1, 7, 2 }) user.userCarry.addFish(id);

            GameRun.ui<UIPlayBottom>().onOpenCarryWindow();
            GameRun.run(1);
            GameRun.ui<UICarryWindow>().onOpenSendAquariumWindow();
            GameRun.run(1);
            Assert.Contains("m_textSlot: 0/3", GameRun.screen());
            // A touch on the last carried fish sends it alone; the rest go as far as the slots allow.
            GameRun.ui<UIFishLayoutGroupItem>().onClick();
            GameRun.run(1);
            Assert.Contains("m_textSlot: 1/3", GameRun.screen());
            // Send all fills the two slots left, and one fish stays carried.
            GameRun.ui<UISendAquariumWindow>().onSendAll();
            GameRun.run(1);
            Assert.Contains("m_textSlot: 3/3", GameRun.screen());
            Assert.Contains("m_carryText: 1/", GameRun.screen());

            // The fourth fish finds the aquarium full and stays in the net.
            GameRun.ui<UISendAquariumWindow>().onSendAll();
            GameRun.run(0.2f);
            // Nothing is sent, and one fish remains carried.
            Assert.Equal(1, user.userCarry.count);
            GameRun.closeWindows();

            // After a reboot on the save, fish 1, 2 and 3 swim, so fish 7 is the one left in the
            // net.
            GameRun.start(save);
            Assert.Equal(1, user.userCarry.count);
            Assert.Equal(new[] { 1, 2, 3 }, swimming(enterAquarium()));
        }

        [Fact]
        public void theSafeGrowsWithTimeAndIsCollectedIntoGold()
        {
            string save = GameRun.startPlayer();
            // A sea bream sent a minute ago: the save holds its start.
            string started = DateTime.Now.AddSeconds(-60).ToString();
            // Aquarium 1 with three slots and fish 3 is written straight into the save under the
            // Aquarium key, before the boot reads it.
            var data = new UserAquariumData.AquariumData { tableId = 1, slotCount = 3 };
            data.fishDatas.Add(new UserAquariumData.AquariumFishData { fishId = 3, fishEndStartSchedulerTime = started, fishCollectFinalSchedulerTime = started });
            var aquarium = new UserAquariumData.Data();
            aquarium.aquariumDatas.Add(data);
            new UserDataSerializer().setData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium, aquarium);

            GameRun.start(save);
            enterAquarium();
            var safe = GameRun.ui<UIAquariumSafe>();
            int collect = GameTableManager.instance.getRow<FishRow>(eTable.Fish, 3).collect;
            // Sixty seconds of collect: with a collect of 2 the safe shows 120 to 130, the upper
            // bound leaving up to five seconds for the boot.
            long earned = shown("m_textGold");
            Assert.InRange(earned, 60 * collect, 65 * collect);
            // In half a minute the fish will have earned its collect for each second.
            Assert.Equal(user.userAquarium.getSafeGold(1) + 30 * collect, user.userAquarium.getExpectedSafeGold(1, DateTime.Now.AddSeconds(30)));

            // Earnings follow the wall clock, so a real 1.1 seconds is slept before frames let the
            // text update.
            System.Threading.Thread.Sleep(1100);
            GameRun.run(1.1f);
            Assert.True(earned < shown("m_textGold"), GameRun.screen());

            // The safe's gold is read just before collecting, so the gold gained must equal it
            // exactly.
            long gold = user.userCurrency.gold;
            long safeGold = user.userAquarium.getSafeGold(1);
            safe.onCollect();
            GameRun.run(3);
            Assert.Equal(gold + safeGold, user.userCurrency.gold);
            // The safe is emptied; the fish go on earning by the wall clock, a second at a time.
            Assert.InRange(shown("m_textGold"), 0, 5 * collect);

            // After a reboot the gold is kept, and the safe has started again from near zero.
            GameRun.start(save);
            Assert.Equal(gold + safeGold, user.userCurrency.gold);
            Assert.InRange(user.userAquarium.getSafeGold(1), 0, 5 * collect);
        }

        [Fact]
        public void aSlotIsExpandedForGoldOrAnAdAndRefusedWithoutTheGold()
        {
            GameRun.startPlayer();
            enterAquarium();
            long gold = user.userCurrency.gold;
            var slots = GameRun.ui<UIAquariumSlots>();
            // Rows 3, 4 and 5 of the slot table. From three slots, the first expansion shows and
            // charges row 3's price.
            var rows = Enumerable.Range(3, 3).Select(n => GameTableManager.instance.getRow<AquariumSlotRow>(eTable.AquariumSlot, n)).ToArray();

            slots.onExpandSlot();
            GameRun.run(1);
            Assert.Contains("m_textPrice: " + rows[0].price.intComma(), GameRun.screen());
            GameRun.ui<UIBuyWindow>().onBuy();
            GameRun.run(1);
            // After buying there are four slots, and the price has been taken from the gold.
            Assert.Equal(4, user.userAquarium.getSlotCount(1));
            Assert.Equal(gold - rows[0].price, user.userCurrency.gold);

            // The next slot is an ad's.
            slots.onExpandSlot();
            GameRun.run(1);
            GameRun.ui<UIBuyWindow>().onAds();
            GameRun.run(1);
            // The ad gives the fifth slot without touching the gold, and five slot items are
            // listed.
            Assert.Equal(5, user.userAquarium.getSlotCount(1));
            Assert.Equal(gold - rows[0].price, user.userCurrency.gold);
            Assert.Equal(5, all<UIAquariumFishLayoutGroupItem>().Length);

            // The third expansion is refused: the slots stay at five and the not-enough-gold
            // window shows.
            slots.onExpandSlot();
            GameRun.run(1);
            GameRun.ui<UIBuyWindow>().onBuy();
            GameRun.run(1);
            Assert.Equal(5, user.userAquarium.getSlotCount(1));
            Assert.Contains("UINotEnoughGoldWindow", GameRun.screen());
        }

        [Fact]
        public void anAquariumFishSellsForItsPriceWithTheCrewBonus()
        {
            string save = GameRun.startPlayer();
            // Crew 3 is equipped and fish 7 is placed in aquarium 1 before entering.
            user.userCrew.acquire(3);
            user.userCrew.equip(3);
            user.userAquarium.addFish(1, 7);
            var scene = enterAquarium();
            long gold = user.userCurrency.gold;
            int price = GameTableManager.instance.getRow<FishRow>(eTable.Fish, 7).price;
            float bonus = GameTableManager.instance.getRow<CrewRow>(eTable.Crew, 3).goldBonusRate;

            // The first aquarium fish item opens the sell window at the fish's base price.
            all<UIAquariumFishLayoutGroupItem>()[0].onClick();
            GameRun.run(1);
            Assert.Contains("m_textPrice: " + price.intComma(), GameRun.screen());
            GameRun.ui<UISellWindow>().onClickYes();
            GameRun.run(1);

            // The gain is price plus price times the crew's rate, truncated to an int: a price of
            // 33 with a rate of 0.1 gives 36.
            Assert.Equal(gold + (int)(price + price * bonus), user.userCurrency.gold);
            // The sold fish no longer swims, and after a reboot the aquarium is empty.
            Assert.Empty(swimming(scene));
            GameRun.start(save);
            Assert.True(user.userAquarium.isFishEmpty(1));
        }

        [Fact]
        public void leavingTheAquariumFindsTheBoatWhereItWas()
        {
            GameRun.startPlayer();
            var player = GameRun.playScene.fishingMgr.player;
            // Only x is changed; y and z stay as they were.
            player.position = new Vector3(4f, player.position.y, player.position.z);
            enterAquarium();

            GameRun.ui<UIAquariumScene>().onExit();
            backToFishing();
            // Back in the Play scene, the boat is at x 4 to three decimal places.
            Assert.Equal(4f, GameRun.playScene.fishingMgr.player.position.x, 3);
        }
        #endregion

        #region book
        private static string progress(QuestRow quest, int caught)
        {
            // Name and progress are joined by a newline, so they must be adjacent lines of the
            // screen text.
            return "m_textName: " + StringHelper.get(quest.nameId) + "\nm_textProgress: " + caught + "/" + quest.fishIdsCount;
        }

        [Fact]
        public void aCaughtFishCountsForTheQuestUntilItIsRefreshed()
        {
            string save = GameRun.startPlayer();
            // The first fish of the Normal quest counts as caught, shown as 1/count.
            int questId = user.userQuest.getQuestId(eQuestSlot.Normal);
            var quest = GameTableManager.instance.getRow<QuestRow>(eTable.Quest, questId);
            var fishes = quest.getFishEnumerator();
            fishes.MoveNext();
            user.userQuest.addFishId(fishes.Current);

            GameRun.ui<UIPlayBottom>().onOpenBookWindow();
            GameRun.run(1);
            Assert.Contains(progress(quest, 1), GameRun.screen());

            // Items are indexed by the slot's enum value. Refreshing rolls a quest with none
            // caught, whose remaining count equals its fish count.
            all<UIQuestLayoutGroupItem>()[(int)eQuestSlot.Normal].onRefresh();
            GameRun.run(0.5f);
            var rolled = GameTableManager.instance.getRow<QuestRow>(eTable.Quest, user.userQuest.getQuestId(eQuestSlot.Normal));
            Assert.Equal(rolled.fishIdsCount, user.userQuest.getRemainCount(eQuestSlot.Normal));
            Assert.Contains(progress(rolled, 0), GameRun.screen());
            int refreshed = user.userQuest.getQuestId(eQuestSlot.Normal);

            // After a reboot the refreshed quest stays, and the fish counted for the old quest is
            // not counted.
            GameRun.start(save);
            Assert.Equal(refreshed, user.userQuest.getQuestId(eQuestSlot.Normal));
            Assert.False(user.userQuest.containFishId(eQuestSlot.Normal, fishes.Current));
        }

        [Fact]
        public void anAcquiredMapIsMovedToAndKept()
        {
            string save = GameRun.startPlayer();
            user.userMap.acquire(2);

            GameRun.ui<UIPlayBottom>().onOpenBookWindow();
            GameRun.run(1);
            GameRun.ui<UIBookWindow>().onTabMap();
            // The current map asks nothing.
            all<UIMapLayoutGroupItem>()[0].onClick();
            // The current map opens no question, while the second map asks. After yes, the LoadMap
            // scene passes and fishing resumes on map 2, which is also kept after a reboot.
            GameRun.run(1);
            Assert.Null(GameRun.ui<UIMessageWindow>());
            all<UIMapLayoutGroupItem>()[1].onClick();
            GameRun.run(1);
            GameRun.ui<UIMessageWindow>().onClickYes();
            Assert.True(GameRun.until(() => isIn(eScene.LoadMap), 10));
            backToFishing();

            Assert.Equal(2, user.userMap.curMapId);
            GameRun.start(save);
            Assert.Equal(2, user.userMap.curMapId);
        }
        #endregion

        #region chest
        private static void openChest(int tableId)
        {
            // Clicks the notificator for that chest table id, waits up to 5 seconds for the info
            // window, then half a second more.
            all<UIPlayChestNotificatorItem>().First(item => item.tableId == tableId).onClick();
            Assert.True(GameRun.until(() => GameRun.ui<UIChestInfoWindow>() != null, 5), GameRun.screen());
            GameRun.run(0.5f);
        }

        [Fact]
        public void aGainedChestOpensGrantsItsRewardAndIsGone()
        {
            string save = GameRun.startPlayer();
            // As catches grant them: a gold chest and an item chest.
            user.userChest.acquireChest(1, out int goldUid, 0, 150);
            // Chest 1 carries 150 and no item; chest 2 carries one of the item its reward row
            // names.
            var itemReward = GameTableManager.instance.getRow<RewardRow>(eTable.Reward, GameTableManager.instance.getRow<ChestRow>(eTable.Chest, 2).rewardId);
            user.userChest.acquireChest(2, out int _, itemReward.itemId, 1);
            // The game boots again on the save and its windows are closed before the chests are
            // opened from the play screen.
            GameRun.start(save);
            GameRun.run(1);
            GameRun.closeWindows();
            long gold = user.userCurrency.gold;

            openChest(1);
            // The chest counts as opened as soon as its info window is up, before the reward is
            // taken.
            Assert.True(user.userChest.isOpened(goldUid));
            Assert.Contains("m_textCount: 150", GameRun.screen());
            GameRun.ui<UIChestInfoWindow>().onAcquire();
            GameRun.run(1);
            Assert.Equal(gold + 150, user.userCurrency.gold);

            openChest(2);
            GameRun.ui<UIChestInfoWindow>().onAcquire();
            GameRun.run(1);
            var item = GameTableManager.instance.getRow<OptionItemRow>(eTable.OptionItem, itemReward.itemId);
            // The item chest leaves one of its item, equipped by its ability type, and no
            // notificator remains.
            Assert.Equal(1, user.userOptionItem.getCount(item.id));
            Assert.True(user.userOptionItem.isEquip(item.eAbilityType));
            Assert.Empty(all<UIPlayChestNotificatorItem>());

            GameRun.start(save);
            // After a reboot no chest is left.
            Assert.False(user.userChest.getEnumerator().MoveNext());
        }
        #endregion

        #region daily
        private static void takeAndReserveTheDailyReward(int rewardId)
        {
            // Waits up to 20 seconds for the window and takes the reward, which adds its row's
            // maxCount in gold. It then reserves the next reward and checks the window is gone
            // three seconds later.
            Assert.True(GameRun.until(() => GameRun.ui<UIDailyReserveWindow>() != null, 20), GameRun.screen());
            long gold = user.userCurrency.gold;
            GameRun.ui<UIDailyReserveWindow>().onAcquire();
            GameRun.run(1);
            Assert.Equal(gold + GameTableManager.instance.getRow<RewardRow>(eTable.Reward, rewardId).maxCount, user.userCurrency.gold);
            GameRun.ui<UIDailyReserveWindow>().onReserve();
            GameRun.run(3);
            Assert.Null(GameRun.ui<UIDailyReserveWindow>());
        }

        [Fact]
        public void theDailyRewardIsReservedForTheNextDayAndEachDayFillsTheLoginGauge()
        {
            string save = GameRun.startPlayer();
            // The daily window is taken on a second boot of the new save.
            GameRun.start(save);
            takeAndReserveTheDailyReward(1);
            // Reserving advances the table id to 2 and sets an end time in the future.
            Assert.Equal(2, user.userDailyReserve.curTableId);
            Assert.True(DateTime.Parse(user.userDailyReserve.reserveEndTime) > DateTime.Now);
            // The streak starts with the window the first reserve shows.
            GameRun.ui<UIContinuousLoginBaitWindow>().onClose();
            GameRun.run(2);
            Assert.Contains("m_loginCountText: 1/7", GameRun.screen());
            // Before its time the booked reward does not show.
            GameRun.start(save);
            backToFishing();
            GameRun.run(1);
            Assert.Null(GameRun.ui<UIDailyReserveWindow>());

            // A day later the reserved reward and the next login are due.
            string due = DateTime.Now.AddHours(-1).ToString();
            // Both times are set an hour in the past, as if a day had gone by; reward 2 is then
            // taken and table 3 reserved.
            user.userDailyReserve.reserveEndTime = due;
            user.userContinuousLoginBait.nextLoginTime = due;
            user.userContinuousLoginBait.saveData();
            GameRun.start(save);
            takeAndReserveTheDailyReward(2);
            Assert.Equal(3, user.userDailyReserve.curTableId);
            backToFishing();
            GameRun.run(2);
            // The due login adds a day to the streak.
            Assert.Equal(2, user.userContinuousLoginBait.day);
            Assert.Contains("m_loginCountText: 2/7", GameRun.screen());
        }

        [Fact]
        public void theSeventhLoginRaisesTheDefaultBait()
        {
            string save = GameRun.startPlayer();
            // The reserve end is set 20 hours ahead, so no daily window comes up.
            user.userDailyReserve.reserveEndTime = DateTime.Now.AddHours(20).ToString();
            // Login data on day 6, with the next login due an hour ago, is written straight into
            // the save.
            new UserDataSerializer().setData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait,
                new UserContinuousLoginBaitData.Data { day = 6, nextLoginTime = DateTime.Now.AddHours(-1).ToString() });
            GameRun.start(save);
            // The boot first shows 6/7. Once the login counts, the reward is taken and both the
            // default and the current bait are Small.
            Assert.Contains("m_loginCountText: 6/7", GameRun.screen());
            backToFishing();
            GameRun.run(2);

            Assert.True(user.userContinuousLoginBait.isGetReward);
            Assert.Equal(eSizeType.Small, user.userStatus.eDefaultBaitSize);
            Assert.Equal(eSizeType.Small, user.userStatus.eBaitSize);
        }
        #endregion
    }
}
