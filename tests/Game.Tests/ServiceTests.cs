/*
 * Tests GameSchedulerManager's timed works against the wall clock, and the aquarium safe gold
 * those works drive. Before each test, the constructor resets the engine loop, points PlayerPrefs
 * at a fresh temp file and loads the game tables. Aquarium tests write a save with saveAquarium
 * before calling load, so User initializes from that save. Time passes through real Thread.Sleep
 * calls and EngineLoop.Step, so timing checks assert ranges or whole-second counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NLib;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The scheduler against the wall clock and the aquarium gold it drives; each test on its own
    /// preferences file and the game's tables.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// One serializer per test instance, used only to write the aquarium save before load reads
        /// it.
        /// </summary>
        private readonly UserDataSerializer m_save = new UserDataSerializer();

        public ServiceTests()
        {
            EngineLoop.Reset();
            PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            GameTableManager.instance.initialize();
        }

        private static User load()
        {
            // Re-initializes the shared User singleton, so it picks up what the current test
            // saved.
            User.instance.initialize();
            return User.instance;
        }

        private static FishRow fishRow(int id)
        {
            return GameTableManager.instance.getRow<FishRow>(eTable.Fish, id);
        }

        private static long maxSafeGold()
        {
            return GameTableManager.instance.getRow<AquariumRow>(eTable.Aquarium, 1).maxSafeGold;
        }

        private static int firstSlotUid(UserAquarium aquarium)
        {
            // Takes the first slot of aquarium 1; saveAquarium gives that tank three slots, so
            // MoveNext's result goes unchecked.
            var slots = aquarium.getSlotEnumerator(1);
            slots.MoveNext();
            return slots.Current.Value.uid;
        }

        private void saveAquarium(long safeGold, params UserAquariumData.AquariumFishData[] fishDatas)
        {
            // Table id 1 matches the row maxSafeGold reads, and the safe gold is stored as given,
            // so a test can start it just under the cap.
            var aquarium = new UserAquariumData.AquariumData { tableId = 1, slotCount = 3, safeGold = safeGold };
            aquarium.fishDatas.AddRange(fishDatas);
            var data = new UserAquariumData.Data();
            data.aquariumDatas.Add(aquarium);
            m_save.setData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium, data);
        }

        #region scheduler
        [Fact]
        public void schedulerCallsBackReachedIntervalsOnceAndDropsEndedWorks()
        {
            var scheduler = GameSchedulerManager.instance;
            var now = DateTime.Now;
            var repeated = new List<int>();
            var ended = new List<int>();
            // Started 3.5 s ago with a repeating 1 s interval: three whole intervals have passed,
            // so the callback gets 3.
            scheduler.CreateScheduler(DataHelper.eSchedulerType.CollectSchedule, 1, now.AddSeconds(-3.5), TimeSpan.FromSeconds(1), repeated.Add, true);
            // Made under one group name, read under another with the same number.
            scheduler.CreateScheduler(eScheduleWorkType.Summon, 2, now.AddSeconds(-10), TimeSpan.FromSeconds(5), ended.Add);
            scheduler.CreateScheduler(eScheduleWorkType.Summon, 3, now, TimeSpan.FromSeconds(60), ended.Add);

            // Two steps, yet each list holds one value: intervals already reached arrive together
            // in one callback and are not repeated on the next step.
            EngineLoop.Step();
            EngineLoop.Step();

            Assert.Equal(new[] { 3 }, repeated);
            Assert.False(scheduler.GetScheduleWork(DataHelper.eSchedulerType.CollectSchedule, 1).IsEnd);
            // The non-repeating work started 10 s ago with a 5 s span is past its end: it calls
            // back once with 1 and is removed, leaving only work 3 in the group.
            Assert.Equal(new[] { 1 }, ended);
            Assert.Null(scheduler.GetScheduleWork((int)eScheduler.BossTime, 2));
            Assert.Equal(1, scheduler.GetScheduleWorkCount((int)eScheduler.BossTime));
            var running = scheduler.GetScheduleWork((int)eScheduler.BossTime, 3);
            // Work 3 started now with a 60 s span, so nearly all of it remains and Evaluate stays
            // near 0.
            Assert.InRange(running.RemainingTime.TotalSeconds, 59, 60);
            Assert.InRange(running.Evaluate, 0f, 0.02f);
        }

        [Fact]
        public void resyncCallsBackUpToTheGivenTimeAndPassesOverTheRest()
        {
            var scheduler = GameSchedulerManager.instance;
            var start = DateTime.Now.AddSeconds(-10.5);
            var counts = new List<int>();
            scheduler.CreateScheduler(DataHelper.eSchedulerType.CollectSchedule, 1, start, TimeSpan.FromSeconds(1), counts.Add, true);

            // As after a pause: intervals up to a fish's end count, the time after it does not.
            scheduler.SyncScheduleWork(DataHelper.eSchedulerType.CollectSchedule, 1, start.AddSeconds(4));
            // The single callback of 4 shows that, once this runs, the 6.5 s between the synced
            // time and now are passed over, although 10.5 s have elapsed.
            scheduler.SyncScheduleTime(DataHelper.eSchedulerType.CollectSchedule, 1);
            EngineLoop.Step();

            Assert.Equal(new[] { 4 }, counts);
        }
        #endregion

        #region aquarium gold
        [Fact]
        public void savedFishEarnUntilTheirEndAndEarnAgainOnceRevived()
        {
            // Saved times keep whole seconds, so the earned span is exact.
            var baseTime = DateTime.Parse(DateTime.Now.ToString());
            var fish = fishRow(3);
            // The end-start lies collectTime + 60 s back, so the collect span ended 60 s before
            // baseTime, while the last collect was 100 s back.
            saveAquarium(0, new UserAquariumData.AquariumFishData
            {
                fishId = 3,
                fishEndStartSchedulerTime = baseTime.AddSeconds(-fish.collectTime - 60).ToString(),
                fishCollectFinalSchedulerTime = baseTime.AddSeconds(-100).ToString(),
            });

            var aquarium = load().userAquarium;
            // Saved 100 s ago, ended 60 s ago: 40 s of collecting.
            Assert.Equal(40 * fish.collect, aquarium.getSafeGold(1));

            // A loaded fish past its end gets no work under its slot uid and none in the
            // AquariumFish scheduler, so sleeping over a second and stepping twice adds no gold.
            EngineLoop.Step();
            var uid = firstSlotUid(aquarium);
            Assert.Null(GameSchedulerManager.instance.GetScheduleWork(eScheduleWorkGroup.AQUARIUM, uid));
            Assert.Equal(0, GameSchedulerManager.instance.GetScheduler((int)GameSchedulerManager.eWork.AquariumFish).GetScheduleWorkCount());
            var gold = aquarium.getSafeGold(1);
            Thread.Sleep(1100);
            EngineLoop.Step();
            EngineLoop.Step();
            Assert.Equal(gold, aquarium.getSafeGold(1));

            // Reviving starts collection again with a full collectTime span left on the slot's
            // work.
            aquarium.reviveScheduler(1);
            var work = GameSchedulerManager.instance.GetScheduleWork(eScheduleWorkGroup.AQUARIUM, firstSlotUid(aquarium));
            Assert.False(work.IsEnd);
            Assert.InRange(work.RemainingTime.TotalSeconds, fish.collectTime - 1, fish.collectTime);
        }

        [Fact]
        public void aFishEarnsEverySecondUpToTheSafeCap()
        {
            var fish = fishRow(3);
            // Starts one collect plus one below the cap: e.g. a cap of 1000 and 10 per second give
            // 989, then 999, and the next tick stops at 1000 instead of 1009.
            saveAquarium(maxSafeGold() - fish.collect - 1);
            var aquarium = load().userAquarium;

            aquarium.addFish(1, 3);
            Thread.Sleep(1100);
            EngineLoop.Step();
            Assert.Equal(maxSafeGold() - 1, aquarium.getSafeGold(1));

            Thread.Sleep(1000);
            EngineLoop.Step();
            Assert.Equal(maxSafeGold(), aquarium.getSafeGold(1));
        }
        #endregion
    }
}
