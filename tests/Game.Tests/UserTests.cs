/*
 * Tests the user layer by writing save parts through UserDataSerializer and then calling
 * User.initialize, which reads them back. Each test gets a reset engine loop, its own random
 * preferences file and freshly loaded tables. Calling load again within a test re-reads the same
 * file, which shows what upgrades, tutorial steps and summons wrote. The tests cover clamping and
 * fallback on load, streak resets, chest uids, option items, gear upgrade chains, derived status,
 * tutorial saving and the summon lifecycle with its scheduled timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The user layer through User.initialize, each test on its own preferences file and the game's
    /// tables; expected values come from the rows.
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// Writes save data into the current PlayerPrefs file; anything set before load is what
        /// initialize reads.
        /// </summary>
        private readonly UserDataSerializer m_save = new UserDataSerializer();

        public UserTests()
        {
            EngineLoop.Reset();
            PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            GameTableManager.instance.initialize();
        }

        /// <summary>
        /// Re-initializes the User singleton from the current preferences, so a second call acts
        /// like a restart within one test.
        /// </summary>
        private static User load()
        {
            User.instance.initialize();
            return User.instance;
        }

        private static T row<T>(eTable table, int id) where T : TableRow
        {
            return GameTableManager.instance.getRow<T>(table, id);
        }

        /// <summary>
        /// Uses the eTableKey number, which TableTests shows equals eTable.FishLine.
        /// </summary>
        private static FishLineRow line(int id)
        {
            return GameTableManager.instance.getRow<FishLineRow>((int)eTableKey.FishLine, id);
        }

        #region loading a save
        [Fact]
        public void freshStartKeepsEachPartsDefaults()
        {
            var user = load();

            // With nothing saved, each part takes its defaults: the common DefaultGold, boat,
            // crew, map and rod 1, and tutorial 2 not done.
            Assert.Equal(GameTableManager.instance.getCommonIntValue(eCommon.DefaultGold), user.userCurrency.gold);
            Assert.True(user.userBoat.isAcquired(1));
            Assert.Equal(1, user.userBoat.equipId);
            Assert.True(user.userCrew.isAcquired(1));
            Assert.True(user.userMap.isEntry(1));
            Assert.Equal(1, user.userRod.tableId);
            Assert.False(user.userTutorial.isCompleted(2));
            // Quests are the one part rolled and saved at once; the NONE slot is fixed to quest 1.
            Assert.Equal(1, user.userQuest.getQuestId(eQuestSlot.NONE));
            Assert.True(0 < user.userQuest.getQuestId(eQuestSlot.Hard));
            // Quest is written on load while Currency stays unwritten, so defaults alone do not
            // create save keys.
            Assert.True(PlayerPrefs.HasKey("Quest"));
            Assert.False(PlayerPrefs.HasKey("Currency"));
        }

        [Fact]
        public void loadingClampsGearAndFallsBackToOwnedDefaults()
        {
            // Three out-of-range gear ids: rod 0 below the range, reel 999 above it, line -3 below
            // it. Below clamps to 1 and above clamps to the table's row count.
            m_save.setData<UserRodData, UserRodData.Data>(eUserDataKey.Rod, new UserRodData.Data { tableId = 0 });
            m_save.setData<UserReelData, UserReelData.Data>(eUserDataKey.Reel, new UserReelData.Data { tableId = 999 });
            m_save.setData<UserFishLineData, UserFishLineData.Data>(eUserDataKey.FishLine, new UserFishLineData.Data { tableId = -3 });
            // The boat save equips 3 but owns only boat 2. The crew save equips crew 2, which it
            // owns.
            m_save.setData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat, new UserBoatData.Data
            {
                equipId = 3,
                boatDatas = { new UserBoatData.BoatData { tableId = 2 } }
            });
            m_save.setData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew, new UserCrewData.Data
            {
                m_equipId = 2,
                crewDatas = { new UserCrewData.CrewData { tableId = 2 } }
            });
            // Map 0 is not a valid current map; maps 1 and 2 are saved.
            m_save.setData<UserMapData, UserMapData.Data>(eUserDataKey.Map, new UserMapData.Data
            {
                curMapId = 0,
                mapDatas = { new UserMapData.MapData { tableId = 1 }, new UserMapData.MapData { tableId = 2 } }
            });

            var user = load();

            Assert.Equal(1, user.userRod.tableId);
            Assert.Equal(GameTableManager.instance.getTable<ReelTable>(eTable.Reel).rowCount, user.userReel.tableId);
            Assert.Equal(1, user.userFishLine.tableId);
            // Only saved boats are owned, boat 1 included; an unowned saved equip falls back to 1.
            Assert.True(user.userBoat.isAcquired(2));
            Assert.False(user.userBoat.isAcquired(1));
            Assert.Equal(1, user.userBoat.equipId);
            Assert.Equal(2, user.userCrew.equipId);
            // Map 1 counts as entered but map 2, though saved, does not. Map 3 was never saved and
            // stays unacquired. The current map falls back from 0 to 1.
            Assert.True(user.userMap.isEntry(1));
            Assert.False(user.userMap.isEntry(2));
            Assert.False(user.userMap.isAcquired(3));
            Assert.Equal(1, user.userMap.curMapId);
        }

        [Fact]
        public void loadingRestartsStreaksLeftMoreThan48Hours()
        {
            // Fifty and 47 hours ago sit on either side of a 48-hour limit.
            string old = DateTime.Now.AddHours(-50).ToString();
            string recent = DateTime.Now.AddHours(-47).ToString();
            m_save.setData<UserDailyReserveData, UserDailyReserveData.Data>(eUserDataKey.DailyReserve,
                new UserDailyReserveData.Data { curTableId = 2, reserveEndTime = old });
            m_save.setData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait,
                new UserContinuousLoginBaitData.Data { day = 3, nextLoginTime = old });

            var user = load();
            // After 50 hours the daily reserve restarts at table 1 with its end time cleared, and
            // the login streak drops to day 0.
            Assert.Equal(1, user.userDailyReserve.curTableId);
            Assert.True(string.IsNullOrEmpty(user.userDailyReserve.reserveEndTime));
            Assert.Equal(0, user.userContinuousLoginBait.day);

            m_save.setData<UserDailyReserveData, UserDailyReserveData.Data>(eUserDataKey.DailyReserve,
                new UserDailyReserveData.Data { curTableId = 2, reserveEndTime = recent });
            m_save.setData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait,
                new UserContinuousLoginBaitData.Data { day = 3, nextLoginTime = recent });

            user = load();
            // At 47 hours both streaks load unchanged.
            Assert.Equal(2, user.userDailyReserve.curTableId);
            Assert.Equal(3, user.userContinuousLoginBait.day);

            // A streak that reached the reward day is kept however long ago.
            m_save.setData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait,
                new UserContinuousLoginBaitData.Data { day = 7, nextLoginTime = old });
            Assert.Equal(7, load().userContinuousLoginBait.day);
        }

        [Fact]
        public void loadingHandsChestsFreshUidsUpToTheMax()
        {
            // Saves maxChest + 1 chests, one over the limit, with the second one opened. Loading
            // keeps maxChest of them and numbers them 1..maxChest in save order, so the opened
            // chest gets uid 2. For example, with maxChest 5, six are saved, uids 1 to 5 are given
            // out, and after removing uid 1 the next chest gets uid 6.
            int maxChest = row<CommonRow>(eTable.Common, (int)eCommon.MaxChest).intValue;
            var data = new UserChestData.Data();
            for (int i = 0; i <= maxChest; ++i)
            {
                data.chestDatas.Add(new UserChestData.ChestData { tableId = 1, rewardCount = i, isOpened = i == 1 });
            }
            m_save.setData<UserChestData, UserChestData.Data>(eUserDataKey.Chest, data);

            var chest = load().userChest;

            var uids = new List<int>();
            var chests = chest.getEnumerator();
            while (chests.MoveNext())
            {
                uids.Add(chests.Current.Key);
            }
            // Uids are sorted first, so the enumeration order does not matter.
            Assert.Equal(Enumerable.Range(1, maxChest), uids.OrderBy(uid => uid));
            Assert.True(chest.isOpened(2));
            // The pool is full, so acquiring another chest fails.
            Assert.False(chest.acquireChest(1, out int uid, 0, 1));

            // A freed uid goes to the back of the pool.
            chest.removeChest(1);
            Assert.True(chest.acquireChest(1, out uid, 0, 1));
            Assert.Equal(maxChest + 1, uid);
        }

        [Fact]
        public void optionItemsClampAndAreSpentWhenUnequipped()
        {
            var items = new List<OptionItemRow>();
            GameTableManager.instance.getTable<OptionItemTable>(eTable.OptionItem).forEach<OptionItemRow>((id, r) => items.Add(r));
            // The empty item is chosen with a different ability type so the two equips do not
            // compete for one slot.
            OptionItemRow equipped = items[0];
            OptionItemRow empty = items.First(r => r.eAbilityType != equipped.eAbilityType);
            m_save.setData<UserOptionItemData, UserOptionItemData.Data>(eUserDataKey.OptionItem, new UserOptionItemData.Data
            {
                items =
                {
                    new UserOptionItemData.OptionItemData { tableId = equipped.id, count = 1, isEquip = true },
                    new UserOptionItemData.OptionItemData { tableId = empty.id, count = 0, isEquip = true },
                }
            });

            var optionItem = load().userOptionItem;

            Assert.True(optionItem.isEquip(equipped.eAbilityType));
            // A saved equip flag on an empty item is dropped.
            Assert.False(optionItem.isEquip(empty.eAbilityType));
            // Acquiring past maxCount clamps. If maxCount is 3, adding 8 leaves 3.
            optionItem.acquire(equipped.id, equipped.maxCount + 5);
            Assert.Equal(equipped.maxCount, optionItem.getCount(equipped.id));
            // One useItem call brings the count from maxCount to 0 and clears the equip.
            optionItem.useItem(equipped.eAbilityType);
            Assert.Equal(0, optionItem.getCount(equipped.id));
            Assert.False(optionItem.isEquip(equipped.eAbilityType));
        }
        #endregion

        #region upgrade chains
        [Fact]
        public void gearUpgradesFollowTheChainToItsEndAndAreSaved()
        {
            var user = load();

            // Each step predicts the next row from the current row's nextId, upgrades, and checks
            // the id and the status power. The loop stops at isMaxLevel.
            while (!user.userRod.isMaxLevel())
            {
                var next = row<RodRow>(eTable.Rod, row<RodRow>(eTable.Rod, user.userRod.tableId).nextId);
                user.userRod.upgrade();
                Assert.Equal(next.id, user.userRod.tableId);
                Assert.Equal(next.power, user.userStatus.power);
            }
            while (!user.userReel.isMaxLevel())
            {
                // The same walk for the reel, checked through lengthPercent.
                var next = row<ReelRow>(eTable.Reel, row<ReelRow>(eTable.Reel, user.userReel.tableId).nextId);
                user.userReel.upgrade();
                Assert.Equal(next.lengthPercent, user.userReel.lengthPercent);
            }
            while (!user.userFishLine.isMaxLevel())
            {
                // The same walk for the fish line, checked through length.
                var next = line(line(user.userFishLine.tableId).nextId);
                user.userFishLine.upgrade();
                Assert.Equal(next.length, user.userFishLine.length);
            }

            // An upgrade at max level leaves the id unchanged.
            int rod = user.userRod.tableId;
            user.userRod.upgrade();
            Assert.Equal(rod, user.userRod.tableId);

            // Reloading shows each upgrade was saved, and the line still reports max level.
            var reloaded = load();
            Assert.Equal(rod, reloaded.userRod.tableId);
            Assert.Equal(user.userReel.tableId, reloaded.userReel.tableId);
            Assert.Equal(user.userFishLine.tableId, reloaded.userFishLine.tableId);
            Assert.True(reloaded.userFishLine.isMaxLevel());
        }
        #endregion

        #region status
        [Fact]
        public void statusIsCalculatedFromTheGearBoatAndLoginReward()
        {
            // Sets rod 2, reel 2, owned boats 1 and 2 with boat 2 equipped, and login day 7.
            m_save.setData<UserRodData, UserRodData.Data>(eUserDataKey.Rod, new UserRodData.Data { tableId = 2 });
            m_save.setData<UserReelData, UserReelData.Data>(eUserDataKey.Reel, new UserReelData.Data { tableId = 2 });
            m_save.setData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat, new UserBoatData.Data
            {
                equipId = 2,
                boatDatas = { new UserBoatData.BoatData { tableId = 1 }, new UserBoatData.BoatData { tableId = 2 } }
            });
            m_save.setData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait,
                new UserContinuousLoginBaitData.Data { day = 7 });

            var status = load().userStatus;

            float length = line(1).length;
            Assert.Equal(length + length * row<ReelRow>(eTable.Reel, 2).lengthPercent, status.length);
            Assert.Equal(row<RodRow>(eTable.Rod, 2).power, status.power);
            var boat = row<BoatRow>(eTable.Boat, 2);
            Assert.Equal(boat.speed, status.boatSpeed);
            Assert.Equal(boat.carry, status.maxCarry);
            Assert.Equal(boat.move, status.boatMove);

            // The claimed login reward raises the default bait, and the bait never drops below it.
            Assert.Equal(eSizeType.Small, status.eDefaultBaitSize);
            // Setting NONE reads back as the default Small.
            status.eBaitSize = eSizeType.NONE;
            Assert.Equal(eSizeType.Small, status.eBaitSize);

            // Bait hp starts at the common Bait_Hp value.
            int baitHp = row<CommonRow>(eTable.Common, (int)eCommon.Bait_Hp).intValue;
            Assert.Equal(baitHp, status.curBaitHp);
        }
        #endregion

        #region tutorial and summon
        [Fact]
        public void tutorialStepsAndSkippingAllAreSaved()
        {
            // Completing step 2 is saved at once, since the next load sees it.
            var tutorial = load().userTutorial;
            tutorial.complete(2);

            tutorial = load().userTutorial;
            Assert.True(tutorial.isCompleted(2));
            Assert.False(tutorial.isCompleted(300));
            // completeAll is saved too. After reload, every id counts as completed, including 300,
            // which was never completed alone.
            tutorial.completeAll();

            tutorial = load().userTutorial;
            Assert.True(tutorial.isAllCompleted);
            Assert.True(tutorial.isCompleted(300));
        }

        [Fact]
        public void summonConditionsCountCatchesUntilTheBossIsSummoned()
        {
            var rows = new List<SummonRow>();
            GameTableManager.instance.getTable<SummonTable>(eTable.Summon).forEach<SummonRow>((id, r) => rows.Add(r));
            // Uses the first summon row on map 1, the map entered by default.
            SummonRow summonRow = rows.First(r => r.mapId == 1);
            var summon = load().userSummon;

            // Nothing has been caught yet, so no summon is possible.
            Assert.False(summon.canSummon());
            var conditions = summonRow.getConditionEnumerator();
            while (conditions.MoveNext())
            {
                // Each condition's fish is added count times. dequeueCompleteFish stays 0 until
                // the last catch completes the set.
                for (int i = 0; i < conditions.Current.count; ++i)
                {
                    Assert.Equal(0, summon.dequeueCompleteFish());
                    summon.addFish(conditions.Current.fishId);
                }
            }
            summon.getConditionCount(summonRow.id, out int cur, out int tot);
            Assert.Equal(tot, cur);
            // The boss fish is handed out once, then 0.
            Assert.Equal(summonRow.summonFishId, summon.dequeueCompleteFish());
            Assert.Equal(0, summon.dequeueCompleteFish());
            Assert.True(summon.canSummon());

            // Summoning resets the catch count to 0 and blocks a new summon while this one runs.
            summon.summon(summonRow.id);
            Assert.Equal(summonRow.id, summon.curSummonedId);
            Assert.False(summon.canSummon());
            summon.getConditionCount(summonRow.id, out cur, out tot);
            Assert.Equal(0, cur);

            // The running summon and its timer survive a reload.
            summon = load().userSummon;
            Assert.True(summon.isCurSummoned);
            // The timer is a scheduler work keyed by the Summon type and the summon row id.
            Assert.NotNull(GameSchedulerManager.instance.GetScheduleWork((int)eScheduleWorkType.Summon, summonRow.id));

            // Removing the summon also cancels its scheduled work.
            summon.removeSummon();
            Assert.False(summon.isCurSummoned);
            Assert.Null(GameSchedulerManager.instance.GetScheduleWork((int)eScheduleWorkType.Summon, summonRow.id));

            // A summon whose time ran out meanwhile ends on the scheduler's next frame.
            m_save.setData<UserSummonData, UserSummonData.Data>(eUserDataKey.Summon, new UserSummonData.Data
            {
                curSummonedId = summonRow.id,
                startTime = DateTime.Now.AddSeconds(-summonRow.summonTime - 1).ToString()
            });
            summon = load().userSummon;
            Assert.True(summon.isCurSummoned);
            EngineLoop.Step();
            Assert.False(summon.isCurSummoned);
        }
        #endregion
    }
}
