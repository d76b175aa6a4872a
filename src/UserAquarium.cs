/*
 * Keeps the player's aquariums, their slots and the fish in them, and turns each fish into gold
 * over time through the game scheduler. initialize builds one Aquarium per aquarium table row,
 * each with the full set of slot table ids. Placing a fish takes a uid from a shared pool and
 * starts two scheduler works keyed by that uid: an end work that lasts the fish's collectTime and
 * a one-second collect work that adds gold while the end work still exists. Gold piles up in
 * safeGold, capped at maxSafeGold, until collectGold moves it to the player's currency. saveData
 * and setData round-trip slots, fish and scheduler start times so that progress made while the
 * game was closed is caught up on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLib;


public class UserAquarium : UserBase
{
    /// <summary>
    /// Size of the uid pool that every aquarium draws from, so at most 30 fish can hold uids at
    /// once across all aquariums.
    /// </summary>
    private const int PoolSize = 30;    //uid pool size
    /// <summary>
    /// Free uids, filled with 1 to PoolSize; a slot with uid 0 holds none. A uid leaves the queue
    /// when a fish is placed and comes back in removeFish.
    /// </summary>
    private Queue<int> m_uidPool = new Queue<int>();    //for managing uid
    /// <summary>
    /// Keyed by aquarium table id, the same id that every public method takes as tableId.
    /// </summary>
    private Dictionary<int, Aquarium> m_aquariums = new Dictionary<int, Aquarium>();  //user aquaruim data

    /// <summary>
    /// Runtime state of one aquarium; safeGold is the uncollected gold and is kept at or below
    /// maxSafeGold.
    /// </summary>
    public class Aquarium
    {
        public int tableId;
        public long maxSafeGold;
        public long safeGold;
        /// <summary>
        /// Keyed by slot table id; setData reads these keys as running from 1 without gaps.
        /// </summary>
        public Dictionary<int, Slot> slots = new Dictionary<int, Slot>();
    }
    /// <summary>
    /// A slot holds a fish when fishId is above 0, and only acquired slots take new fish; uid is
    /// the key of that fish's scheduler works.
    /// </summary>
    public class Slot
    {
        public bool isAquired = false;
        public int uid = 0;
        public int fishId = 0;
    }

    /// <summary>
    /// Every aquarium gets one Slot per slot table row, so all aquariums share the same slot ids; a
    /// slot starts acquired only when the aquarium row lists it as a default slot.
    /// </summary>
    public override void initialize()
    {
        base.initialize();

        // The pool is filled before any aquarium is built.
        initializeUIdPool();

        //aquarium table tableId as key (Ex 1 - Default, 2 - Event)
        NonMonoSingleton<GameTableManager>.instance.getTable<AquariumTable>(eTable.Aquarium).forEach((aquariumId, aquariumRow) =>
        {
            var aquarium = new Aquarium();
            aquarium.tableId = aquariumId;
            aquarium.maxSafeGold = aquariumRow.maxSafeGold;

            NonMonoSingleton<GameTableManager>.instance.getTable<AquariumSlotTable>(eTable.AquariumSlot).forEach((slotId, slotRow) =>
            {
                Slot slot = new Slot();
                slot.isAquired = aquariumRow.containDefaultSlotId(slotId);

                aquarium.slots.Add(slotId,slot);
            });

            m_aquariums.Add(aquariumId, aquarium);
        });
    }

    private void initializeUIdPool()
    {
        // Initialize uid pool
        m_uidPool.Clear();
        for (int i = 0; i < PoolSize; i++)
        {
            m_uidPool.Enqueue(i + 1);
        }
    }

	//Safegold(Not recollected gold)
    public long getSafeGold(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            return aquarium.safeGold;
        }
        return 0;
    }
	//get safegold at the expected time
    public long getExpectedSafeGold(int tableId,DateTime expectedTime)
    {
        Int64 value = NonMonoSingleton<User>.instance.userAquarium.getSafeGold(tableId);
        Aquarium aquarium;
        if (false == m_aquariums.TryGetValue(tableId, out aquarium))
        {
            return value;
        }

        var collectScheduler = MonoSingleton<GameSchedulerManager>.instance.GetScheduler(DataHelper.eSchedulerType.FishCollectFinalSchedule);
        var enumerator = collectScheduler.GetScheduleEnumerator();
        while (enumerator.MoveNext())
        {
            var work = enumerator.Current;
            // Ended works are skipped because their gold is already counted in safeGold.
            if (work.Value.IsEnd) continue; // ignore finished (wait remove)

            // Each of this aquarium's fish earns its collect a second; its works are keyed by its uid.
            var slot = aquarium.slots.Values.FirstOrDefault(s => s.uid == work.Key && 0 < s.fishId);
            if (null == slot) continue;
            var collect = NonMonoSingleton<GameTableManager>.instance.getRow<FishRow>(eTable.Fish, slot.fishId).collect;

            if(0 < work.Value.CalcSyncWork(expectedTime))
            {
                 value = value + collect * (int)work.Value.RemainingTime.TotalSeconds;

            }
            else
            {
                var startDate = work.Value.StartTime;
                var elapsedTime = work.Value.ElapsedTime;

                var reachDate = startDate + elapsedTime;
                value = value + collect * (int)(expectedTime - reachDate).TotalSeconds;
            }


        }
        // Math.Min keeps the prediction under the same cap that increaseSafeGold enforces.
        return Math.Min(value, aquarium.maxSafeGold);
    }

    /// <summary>
    /// Returns true when no acquired slot holds a fish, and also when tableId is unknown.
    /// </summary>
    public bool isFishEmpty(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            foreach (var slot in aquarium.slots)
            {
                if (slot.Value.isAquired)
                {
                    if (slot.Value.fishId > 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        return true;
    }

    /// <summary>
    /// Counts acquired slots, empty or not; an unknown tableId gives 0.
    /// </summary>
    public int getSlotCount(int tableId)
    {
        int count = 0;
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            foreach (var slot in aquarium.slots)
            {
                if(slot.Value.isAquired)
                {
                    count++;
                }
            }

            return count;
        }

        return count;

    }
	
    /// <summary>
    /// For an unknown tableId the caller gets a default enumerator instead of one over real slots.
    /// </summary>
    public Dictionary<int, Slot>.Enumerator getSlotEnumerator(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            return aquarium.slots.GetEnumerator();
        }
        return new Dictionary<int, Slot>.Enumerator();
    }

	//fish count
    public int getFishcount(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            int fishCount = 0;
            foreach (var item in aquarium.slots)
            { 
                var slot = item.Value;
                if (0 < slot.fishId)
                {
                    fishCount++;
                }
            }
            return fishCount;
        }
        return 0;
    }

	//put fish in empty slot
    public void addFish(int tableId, int fishId)
    {
        var aquariumTableId = tableId;
        var now = DateTime.Now;

        Aquarium aquarium;
        if (m_aquariums.TryGetValue(aquariumTableId, out aquarium))
        {
            foreach (var item in aquarium.slots)
            {
                var slot = item.Value;

                if (0 >= slot.fishId && slot.isAquired)
                {
                    slot.fishId = fishId;
                    slot.uid = m_uidPool.Dequeue();

                    // The end work is created before the collect work because each collect tick
                    // looks up the end work by the same uid to decide whether to add gold.
                    createFishEndScheduler(aquariumTableId, slot.uid, fishId, now);
                    createFishCollectScheduler(aquariumTableId, slot.uid, fishId, now);
                    saveData();

                    break;
                }
            }
            //important! to apply the delayed task from below
            MonoSingleton<GameSchedulerManager>.instance.SyncSchedulerTimes(DataHelper.eSchedulerType.CollectSchedule , now);
        }
    }
    public void addFishes(int tableId , int[] fishIds)
    {
        var aquariumTableId = tableId;
        var now = DateTime.Now;

        Aquarium aquarium;
        if (m_aquariums.TryGetValue(aquariumTableId, out aquarium))
        {
            // Index into fishIds, advanced only when a fish is actually placed.
            int i = 0;
            foreach (var item in aquarium.slots)
            {
                var slot = item.Value;

                if (0 >= slot.fishId && slot.isAquired && 0 < fishIds.Length)
                {
                    slot.fishId = fishIds[i];
                    slot.uid = m_uidPool.Dequeue();

                    i++;

                    createFishEndScheduler(aquariumTableId, slot.uid, slot.fishId, now);
                    createFishCollectScheduler(aquariumTableId, slot.uid, slot.fishId, now);

                    // Stops as soon as every id has been placed, so later empty slots stay empty.
                    if(fishIds.Length == i)
                        break;
                }
            }
            MonoSingleton<GameSchedulerManager>.instance.SyncSchedulerTimes(DataHelper.eSchedulerType.CollectSchedule , now);
            saveData();
        }

    }

    /// <summary>
    /// Counts acquired empty slots and compares them with count; with 2 free slots and count 3 it
    /// returns false. An unknown tableId is traced and returns false.
    /// </summary>
    public bool canAddFish(int tableId , int count = 1)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            int emptySlotCount = 0;
            foreach (var item in aquarium.slots)
            {
                var slot = item.Value;
                if (slot.isAquired && slot.fishId <= 0)
                {
                    emptySlotCount++;
                }
            }

            if(emptySlotCount < count)
            {
                return false;
            }

            return true;
        }

        NLib.Console.trace("Key not found");
        return false;
    }

    /// <summary>
    /// Stops both of the slot's works, frees the slot and returns its uid to the pool, then
    /// compacts the fish toward the front. An unknown tableId or slotId does nothing.
    /// </summary>
    public void removeFish(int tableId, int slotId)
    {
        Aquarium aquarium;
        Slot slot;
        if (m_aquariums.TryGetValue(tableId, out aquarium) && aquarium.slots.TryGetValue(slotId, out slot))
        {
            MonoSingleton<GameSchedulerManager>.instance.RemoveScheduleWork(DataHelper.eSchedulerType.CollectSchedule, slot.uid);
            MonoSingleton<GameSchedulerManager>.instance.RemoveScheduleWork(DataHelper.eSchedulerType.FishCollectFinalSchedule, slot.uid);

            //initialize : scheduler uid
            slot.fishId = 0;
            // The uid goes back to the pool before it is zeroed; reversing the two lines would
            // push 0 into the pool.
            m_uidPool.Enqueue(slot.uid);
            slot.uid = 0;

            sortSlot(tableId);
            saveData();
        }
    }

    /// <summary>
    /// Acquires the first unacquired slot in dictionary order. saveData runs even when every slot
    /// is already acquired.
    /// </summary>
    public void addSlot(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            foreach (var item in aquarium.slots)
            {
                var slot = item.Value;

                if (false == slot.isAquired)
                {
                    slot.isAquired = true;
                    break;
                }
            }
            saveData();
        }
    }

    /// <summary>
    /// Returns true once every slot is acquired. An unknown tableId is traced and also returns
    /// true.
    /// </summary>
    public bool isMaxSlot(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            foreach (var item in aquarium.slots)
            {
                var slot = item.Value;
                if(false == slot.isAquired)
                {
                    return false;
                }
            }
            return true;
        }
        NLib.Console.trace("Key not found");
        return true;
    }

	//move empty slot to back
    private void sortSlot(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            var fishIds = new List<int>();
            var slotUIds = new List<int>();

            // All is used only to visit every entry; the lambda always returns true, so the walk
            // never stops early.
            aquarium.slots.All( slot => 
            { 
                if (0 < slot.Value.fishId)
                {
                    fishIds.Add(slot.Value.fishId);
                    slotUIds.Add(slot.Value.uid);

                    slot.Value.fishId = 0;
                    slot.Value.uid = 0;
                }
                return true;
            });

            //Reversed so that taking from the end keeps the original slot order
            fishIds.Reverse();
            slotUIds.Reverse();
            
            // Walks the slots in the same dictionary order and fills them from the front until the
            // fish run out; the remaining slots keep the zeros set in the first pass.
            aquarium.slots.All( slot =>
            {
                if (0 < fishIds.Count)
                {
                    slot.Value.fishId = fishIds[fishIds.Count-1];
                    slot.Value.uid = slotUIds[slotUIds.Count - 1];

                    fishIds.RemoveAt(fishIds.Count - 1);
                    slotUIds.RemoveAt(slotUIds.Count - 1);
                }

                return true;
            });
        }
    }

    /// <summary>
    /// Adds gold but never lets safeGold go past maxSafeGold: 900 plus 150 with a cap of 1000 gives
    /// 1000. Nothing is saved here, and an unknown tableId is ignored.
    /// </summary>
    public void increaseSafeGold(int tableId, int gold)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            if (aquarium.maxSafeGold < aquarium.safeGold + gold)
            {
                aquarium.safeGold = aquarium.maxSafeGold;
            }
            else
            {
                aquarium.safeGold = aquarium.safeGold + gold;
            }
        }
    }

    /// <summary>
    /// Moves all uncollected gold to the player's currency, zeroes safeGold and saves. With
    /// safeGold at 0 it still calls increaseGold with 0.
    /// </summary>
    public void collectGold(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            NonMonoSingleton<User>.instance.userCurrency.increaseGold(aquarium.safeGold);
            aquarium.safeGold = 0;

            saveData();
        }
    }

	//Delivery completed
    private void createFishEndScheduler(int tableId, int uid, int fishId , DateTime startTime)
    {
        var fishRow = NonMonoSingleton<GameTableManager>.instance.getRow<FishRow>(eTable.Fish, fishId);
        MonoSingleton<GameSchedulerManager>.instance.CreateScheduler(DataHelper.eSchedulerType.FishCollectFinalSchedule, uid,
                                                                    startTime, TimeSpan.FromSeconds(fishRow.collectTime), (result) =>
                                                                    {
                                                                        NLib.Console.trace("fishId : {0}, fishUID : {1} , FishEnd",fishId, uid);
                                                                    }, false);
    }

	//Accumulate collected gold every second while the fish is still active
    private void createFishCollectScheduler(int tableId, int uid, int fishId, DateTime startTime)
    {
        var fishRow = NonMonoSingleton<GameTableManager>.instance.getRow<FishRow>(eTable.Fish, fishId);
        MonoSingleton<GameSchedulerManager>.instance.CreateScheduler(DataHelper.eSchedulerType.CollectSchedule,uid,
                                                                    startTime,TimeSpan.FromSeconds(1),(result) =>
                                                                    {
                                                                        // Fishing in progress 
                                                                        var reachedScheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(
                                                                                                                            DataHelper.eSchedulerType.FishCollectFinalSchedule,uid);
                                                                        if(null != reachedScheduleWork)
                                                                        {
                                                                            increaseSafeGold(tableId, fishRow.collect * result);
                                                                            NLib.Console.trace("fishId : {0}, fishUID {1}, CollectGold : {2}",fishId,uid, fishRow.collect * result);
                                                                        }
                                                                        // Fishing finished
                                                                        else
                                                                        {
                                                                            var scheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(
                                                                                                                            DataHelper.eSchedulerType.CollectSchedule,uid);
                                                                            if(null != scheduleWork)
                                                                            {
                                                                                scheduleWork.IsEnd = true;
                                                                                NLib.Console.trace("fishId : {0}, fishUID : {1} , CollectEnd",fishId, uid);
                                                                            }
                                                                        }
                                                                    }, true);
    }

	//Create Feeding start notification
    private void createFeedScheduler(int tableId, DateTime startTime)
    {
        // The feed work is keyed by aquarium table id rather than by a fish uid, so each aquarium
        // has at most one, and its callback does nothing.
        var aquariumRow = NonMonoSingleton<GameTableManager>.instance.getRow<AquariumRow>(eTable.Aquarium, tableId);
        MonoSingleton<GameSchedulerManager>.instance.CreateScheduler(DataHelper.eSchedulerType.FeedSchedule, tableId, 
                                                                    startTime,TimeSpan.FromSeconds(aquariumRow.feedTime), (result) =>
                                                                    {
                                                                    }, false);
    }

	//Synchronize all data because it may become not playing when the application goes into the background state
    public void syncScheduler()
    {
        var now = DateTime.Now;
        foreach(var aquarium in m_aquariums)
        {
            MonoSingleton<GameSchedulerManager>.instance.SyncScheduleWork(DataHelper.eSchedulerType.FeedSchedule, aquarium.Key);
            MonoSingleton<GameSchedulerManager>.instance.SyncScheduleTime(DataHelper.eSchedulerType.FeedSchedule, aquarium.Key);

            // Synchronize the progress of fish catching gold
            foreach (var slot in aquarium.Value.slots)
            {
                if (slot.Value.isAquired && 0 < slot.Value.fishId)
                {
                    var scheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(DataHelper.eSchedulerType.CollectSchedule, slot.Value.uid);
                    var reachedScheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(DataHelper.eSchedulerType.FishCollectFinalSchedule, slot.Value.uid);
                    if(null != scheduleWork && null != reachedScheduleWork)
                    {
                        var reachTime = reachedScheduleWork.ReachTime < now ? reachedScheduleWork.ReachTime : now;
                        scheduleWork.SyncWork(reachTime);
                        scheduleWork.SyncTime(now);
                    }
                }
            }
        }

        //just IsEnded 
        MonoSingleton<GameSchedulerManager>.instance.SyncSchedulerWorks(DataHelper.eSchedulerType.FishCollectFinalSchedule);
        MonoSingleton<GameSchedulerManager>.instance.SyncSchedulerTimes(DataHelper.eSchedulerType.FishCollectFinalSchedule);
    }

	//Recreate the schedulers of the aquarium's fish
    public void reviveScheduler(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            var now = DateTime.Now;

            foreach (var slot in aquarium.slots)
            {
                if(slot.Value.isAquired && 0 < slot.Value.fishId)
                {
                    var scheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(DataHelper.eSchedulerType.FishCollectFinalSchedule, slot.Value.uid);

                    if(null != scheduleWork)    //SaveData -> update scheduleWork data, scheduler timeIndex
                    {
                        scheduleWork.Reset();
                    }
                    else
                    {
                        createFishEndScheduler(tableId, slot.Value.uid, slot.Value.fishId, now);
                        createFishCollectScheduler(tableId, slot.Value.uid, slot.Value.fishId, now);
                    }
                }
            }
            createFeedScheduler(tableId, now);

            MonoSingleton<GameSchedulerManager>.instance.SyncSchedulerTimes(DataHelper.eSchedulerType.CollectSchedule, now);
            saveData();
        }
    }

	//Reset SaveData in aquarium
    private void resetData(int tableId)
    {
        Aquarium aquarium;
        if (m_aquariums.TryGetValue(tableId, out aquarium))
        {
            foreach (var item in aquarium.slots)
            {
                MonoSingleton<GameSchedulerManager>.instance.RemoveScheduleWork(DataHelper.eSchedulerType.FeedSchedule, tableId);
                MonoSingleton<GameSchedulerManager>.instance.RemoveScheduleWork(DataHelper.eSchedulerType.CollectSchedule, item.Value.uid);
                MonoSingleton<GameSchedulerManager>.instance.RemoveScheduleWork(DataHelper.eSchedulerType.FishCollectFinalSchedule, item.Value.uid);

                item.Value.fishId = 0;
                item.Value.isAquired = false;
                item.Value.uid = 0;
            }
        }
    }
    /// <summary>
    /// Resets every aquarium in turn.
    /// </summary>
    private void resetData()
    {
        foreach (var aquarium in m_aquariums)
        {
            resetData(aquarium.Key);
        }
    }

    /// <summary>
    /// Rebuilds the state from saved data; it does nothing before initialize or when data is null.
    /// Saved aquariums missing from the table are skipped. The list inside data is changed, because
    /// fishDatas is reversed and emptied while it is read.
    /// </summary>
    public override void setData(SerializeData data)
    {
        if (!isInitialized)
            return;

        if (null == data)
            return;

        // The pool is refilled before the reset because the reset leaves uids on the slots' old
        // works unreturned.
        initializeUIdPool();
        resetData();

        var now = DateTime.Now;
        UserAquariumData.Data serializeData = data as UserAquariumData.Data;

        for (int i = 0; i < serializeData.aquariumDatas.Count; i++)
        {
            Aquarium aquarium;
            var aquariumData = serializeData.aquariumDatas[i];
            if (m_aquariums.TryGetValue(aquariumData.tableId, out aquarium))
            {
                aquarium.tableId = aquariumData.tableId;
                aquarium.safeGold = aquariumData.safeGold;

                //Create feeding start notification scheduler
                DateTime feedSchedulerTime;
                // The feed work is rebuilt from its saved start time and then synced, so time that
                // passed while closed counts.
                if (!string.IsNullOrEmpty(aquariumData.feedSchedulerTime) && DateTime.TryParse(aquariumData.feedSchedulerTime, out feedSchedulerTime))
                {
                    createFeedScheduler(aquarium.tableId,feedSchedulerTime);
                    MonoSingleton<GameSchedulerManager>.instance.SyncScheduleWork(DataHelper.eSchedulerType.FeedSchedule, aquarium.tableId);
                    MonoSingleton<GameSchedulerManager>.instance.SyncScheduleTime(DataHelper.eSchedulerType.FeedSchedule, aquarium.tableId);
                }
                //Set the number of slots in the aquarium
                var tableSlotCount = aquarium.slots.Count;
                var savedSlotCount = aquariumData.slotCount;

                // Only slots 1 to acquiredSlotCount are acquired, so slot ids are taken to start at 1
                // and run without gaps.
                var acquiredSlotCount = tableSlotCount < savedSlotCount ? tableSlotCount : savedSlotCount;

                // fishDatas holds fish in saved slot order, so after the reverse the last element
                // is the first saved fish. Taking from the end fills slot 1 first.
                aquariumData.fishDatas.Reverse();

                for (int j = 1; j < acquiredSlotCount + 1; j++)
                {
                    aquarium.slots[j].isAquired = true;

                    var index = aquariumData.fishDatas.Count;
                    //Check for lost fish (data validation)
                    if (0 < index)
                    {
                        var fishId = aquariumData.fishDatas[index-1].fishId;
                        if (0 < fishId)
                        {
                            aquarium.slots[j].fishId = fishId;
                            aquarium.slots[j].uid = m_uidPool.Dequeue();

                            //Setup logic
                            var startTimeString = aquariumData.fishDatas[index - 1].fishEndStartSchedulerTime;
                            var finalTimeString = aquariumData.fishDatas[index - 1].fishCollectFinalSchedulerTime;

                            // A fish saved without times, because its end work had ended or was
                            // missing, gets a slot and a uid but no works.
                            if (!string.IsNullOrEmpty(startTimeString) && !string.IsNullOrEmpty(finalTimeString))
                            {
                                DateTime startTime;
                                DateTime.TryParse(startTimeString, out startTime);
                                DateTime finalTime;
                                DateTime.TryParse(finalTimeString, out finalTime);

                                // The end work restarts from its saved start, and the collect work
                                // starts from the save time. Ticks before saving are not replayed,
                                // since their gold is already in safeGold.
                                createFishEndScheduler(aquarium.tableId, aquarium.slots[j].uid, fishId, startTime);
                                createFishCollectScheduler(aquarium.tableId, aquarium.slots[j].uid, fishId, finalTime);
                                
                                var fishEndSchedulerWork  = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(DataHelper.eSchedulerType.FishCollectFinalSchedule, aquarium.slots[j].uid);

                                // finalTime.Add(now - finalTime) equals now, so the collect work
                                // is synced to the earlier of the end work's ReachTime and now.
                                // Saved at 10:00 with the end at 10:20 and loaded at 10:30, gold
                                // is counted for 10:00 to 10:20 only.
                                var syncTime = fishEndSchedulerWork.ReachTime < now ? fishEndSchedulerWork.ReachTime : finalTime.Add(now - finalTime);

                                MonoSingleton<GameSchedulerManager>.instance.SyncScheduleWork(DataHelper.eSchedulerType.CollectSchedule, aquarium.slots[j].uid,
                                                                                            syncTime);
                                MonoSingleton<GameSchedulerManager>.instance.SyncScheduleTime(DataHelper.eSchedulerType.CollectSchedule, aquarium.slots[j].uid);
                                MonoSingleton<GameSchedulerManager>.instance.SyncScheduleWork(DataHelper.eSchedulerType.FishCollectFinalSchedule, aquarium.slots[j].uid);
                                MonoSingleton<GameSchedulerManager>.instance.SyncScheduleTime(DataHelper.eSchedulerType.FishCollectFinalSchedule, aquarium.slots[j].uid);
                            }
                            aquariumData.fishDatas.RemoveAt(index - 1);
                        }
                    }
                }
            }
        }
    }
	
    /// <summary>
    /// Writes each aquarium's safe gold, feed start, acquired slot count and one record per fish in
    /// slot order, the same order setData reads back. Times are written with DateTime.ToString and
    /// read back with DateTime.TryParse, both in the current culture.
    /// </summary>
    public override void saveData()
    {
        if (!isInitialized)
            return;

        UserAquariumData.Data serializeData = new UserAquariumData.Data();

        // This save moment becomes each fish's fishCollectFinalSchedulerTime, which setData uses
        // as the start of the collect work it rebuilds.
        var finalTime = DateTime.Now.ToString();
        foreach(var aquarium in m_aquariums)
        {
            UserAquariumData.AquariumData aquariumData = new UserAquariumData.AquariumData();
            
            aquariumData.tableId = aquarium.Value.tableId;
            aquariumData.safeGold = aquarium.Value.safeGold;

            var scheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(DataHelper.eSchedulerType.FeedSchedule, aquarium.Value.tableId);
            aquariumData.feedSchedulerTime = null != scheduleWork ? scheduleWork.StartTime.ToString() : string.Empty;

            var slotCount = 0;  //How many slots do you have?
            foreach (var slot in aquarium.Value.slots)
            {
                if(slot.Value.isAquired)
                {
                    slotCount++;
                }
                if(0 < slot.Value.fishId)
                {
                    var fishData = new UserAquariumData.AquariumFishData();

                    fishData.fishId = slot.Value.fishId;

                    var reachedScheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(DataHelper.eSchedulerType.FishCollectFinalSchedule, slot.Value.uid);
                    // A fish whose end work is gone or ended is saved with empty times, so it is
                    // restored without works.
                    fishData.fishEndStartSchedulerTime = null != reachedScheduleWork && false == reachedScheduleWork.IsEnd? reachedScheduleWork.StartTime.ToString() : string.Empty;
                    fishData.fishCollectFinalSchedulerTime =  null != reachedScheduleWork && false == reachedScheduleWork.IsEnd? finalTime : string.Empty;
                    //End of schedule : Check for fish loss

                    aquariumData.fishDatas.Add(fishData);
                }
            }
	
            aquariumData.slotCount = slotCount;
            serializeData.aquariumDatas.Add(aquariumData);
        }

        UserDataSerializer serializer = new UserDataSerializer();
        serializer.setData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium, serializeData);
    }

	//Time to notify the job completion
    public DateTime? getNotifyTime()
    {
        var fishcount = getFishcount(NonMonoSingleton<User>.instance.userInfo.curAquariumId);
        if (0 < fishcount)
        {
            var collectScheduler = MonoSingleton<GameSchedulerManager>.instance.GetScheduler(DataHelper.eSchedulerType.FishCollectFinalSchedule);
            if (null == collectScheduler)
            {
                return null;
            }
            if (0 < collectScheduler.GetScheduleWorkCount() //Fishing gold still to be recollected
                || 0 < getSafeGold(NonMonoSingleton<User>.instance.userInfo.curAquariumId))
            {
                var aquariumCollectTime = NonMonoSingleton<GameTableManager>.instance.getRow<CommonRow>(eTable.Common, eCommonKeyType.AquariumCollectMinute).intValue;
                var remainSec = SystemHelper.getRemainSecondFromNow(DateTime.Today.AddMinutes(aquariumCollectTime).ToString());

                if(0 <= remainSec)  //Not yet passed today
                {
                    return DateTime.Today.AddMinutes(aquariumCollectTime);
                }
                else
                {
                    return DateTime.Today.AddDays(1).AddMinutes(aquariumCollectTime);
                }
            }
        }

        return null;
    }
}
