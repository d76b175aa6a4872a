/*
 * Checks the tables that GameTableManager loads from Resources. It tests that the three enum forms
 * of a table key agree and that every lookup overload returns the same row object. It also covers
 * missing ids, quest rolls, rod levels, fish size lists and every id or string a row refers to.
 * The constructor resets the engine loop, points PlayerPrefs at a new random temp file and reloads
 * the tables, so no saved data carries over between tests. Tests that need User call its
 * initialize themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NLib;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game's tables as loaded from Resources, and the lookups the jobs rest on.
    /// </summary>
    public class TableTests
    {
        /// <summary>
        /// The singleton is captured once per test instance; the constructor's initialize reloads
        /// it before any test body runs.
        /// </summary>
        private readonly GameTableManager m_tables = GameTableManager.instance;

        public TableTests()
        {
            EngineLoop.Reset();
            PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            m_tables.initialize();
        }

        /// <summary>
        /// Collects every row of a table in forEach order, cast to T, so LINQ checks can run over a
        /// whole table.
        /// </summary>
        private List<T> rows<T>(eTable table) where T : TableRow
        {
            var list = new List<T>();
            m_tables.getTable<Table>(table).forEach<T>((id, row) => list.Add(row));
            return list;
        }

        [Fact]
        public void everyCalledFormOfALookupGivesTheSameRow()
        {
            // Pins the numbers shared by eTable, eTableKey and GameTableManager.eType. Enum.Parse
            // throws when a name has no counterpart, so an eTable name missing from eType, or an
            // eTableKey name missing from eTable, fails the test.
            Assert.Equal(new[] { 1, 2, 3, 8, 24 }, new[] { (int)eTable.Fish, (int)eTable.Map, (int)eTable.OptionItem,
                (int)eTable.Chest, (int)GameTableManager.eType.Tutorial });
            foreach (eTable table in Enum.GetValues(typeof(eTable)))
                Assert.Equal((int)table, (int)Enum.Parse<GameTableManager.eType>(table.ToString()));
            foreach (eTableKey key in Enum.GetValues(typeof(eTableKey)))
                Assert.Equal((int)key, (int)Enum.Parse<eTable>(key.ToString()));

            // Map row 2 is fetched through the enum, plain int, uint, eTableKey and eType forms,
            // and through the table itself. Assert.Same demands the identical instance each time,
            // not just equal values.
            var map = m_tables.getRow<MapRow>(eTable.Map, 2);
            Assert.Equal(2, map.id);
            Assert.Same(map, m_tables.getRow<MapRow>(2, 2));
            Assert.Same(map, m_tables.getRow<MapRow>((uint)eTable.Map, 2));
            Assert.Same(map, m_tables.getRow<MapRow>((int)eTableKey.Map, 2));
            Assert.Same(map, m_tables.getRow<MapRow>((int)GameTableManager.eType.Map, 2));
            Assert.Same(map, m_tables.getTable<MapTable>(2).getRow<MapRow>(2));
            Assert.Same(m_tables.getTable<MapTable>(eTable.Map), m_tables.getTable<MapTable>((int)eTableKey.Map));

            // A Common row looked up by eCommonKeyType must be the one found by the int of the
            // same-named eCommon. getCommonIntValue must return that row's intValue.
            Assert.Same(m_tables.getRow<CommonRow>(eTable.Common, eCommonKeyType.AquariumCollectMinute),
                m_tables.getRow<CommonRow>((int)eTableKey.Common, (int)eCommon.AquariumCollectMinute));
            Assert.Equal(m_tables.getRow<CommonRow>(eTable.Common, (int)eCommon.DefaultGold).intValue,
                m_tables.getCommonIntValue(eCommon.DefaultGold));
        }

        [Fact]
        public void aMissingIdGivesNoRowAndNoRowUsesTheNoneId()
        {
            // Id 999 is expected to be absent from both tables; the lookup gives null rather than
            // throwing.
            Assert.Null(m_tables.getRow<FishRow>(eTable.Fish, 999));
            Assert.Null(m_tables.getTable<QuestTable>(eTable.Quest).getRow<QuestRow>(999));
            // Chains end with nextId None and empty slots hold id 0, so no row may answer to it.
            foreach (eTable table in Enum.GetValues(typeof(eTable)))
                Assert.Null(m_tables.getRow<TableRow>(table, (int)eTableId.None));
            // Tutorial exists only in GameTableManager.eType, not in eTable, so the loop above
            // skips it and it is checked here.
            Assert.Null(m_tables.getRow<TableRow>((int)GameTableManager.eType.Tutorial, (int)eTableId.None));
        }

        [Fact]
        public void questsRollOnlyInTheirSlotOnAcquiredMaps()
        {
            // Quest rolls read the acquired maps from the user, so the user is loaded on the
            // test's empty preferences file.
            var user = User.instance;
            user.initialize();
            var questTable = m_tables.getTable<QuestTable>(eTable.Quest);

            var seenMaps = new HashSet<int>();
            // Runs 60 rounds of rerolling both slots, acquiring map 2 at round 30. Each rolled
            // quest must match its slot and lie on a map acquired at that moment. Map 1 must show
            // up in the first half and map 2 only after it is acquired.
            for (int i = 0; i < 60; ++i)
            {
                if (i == 30)
                    user.userMap.acquire(2);
                foreach (var slot in new[] { eQuestSlot.Normal, eQuestSlot.Hard })
                {
                    var row = questTable.getRow<QuestRow>(user.userQuest.refreshQuest(slot));
                    Assert.Equal(slot, row.slot);
                    Assert.Contains(row.mapId, user.userMap.getAcquired());
                    seenMaps.Add(row.mapId);
                }
            }
            // Both maps must have been drawn at least once over the 60 rounds.
            Assert.Equal(new HashSet<int> { 1, 2 }, seenMaps);
            // Asking for a Normal quest when only map 4 is allowed gives no row.
            Assert.Null(questTable.getRandRowBySlotIdx(eQuestSlot.Normal, new List<int> { 4 }));
        }

        [Fact]
        public void theNeededRodLevelIsTheFirstRodStrongEnough()
        {
            var rodTable = m_tables.getTable<RodTable>(eTable.Rod);
            var rods = rows<RodRow>(eTable.Rod);
            foreach (var fish in rows<FishRow>(eTable.Fish))
            {
                // For each fish, the returned level's rod must be strong enough and every
                // lower-level rod too weak. For example, with rod powers 10, 20 and 30 and a fish
                // of power 15, the answer is level 2.
                int level = rodTable.getNeedLevelByPower(fish.power);
                Assert.True(fish.power <= rods.Single(r => r.level == level).power);
                Assert.All(rods.Where(r => r.level < level), r => Assert.True(r.power < fish.power));
            }
            // Power 0 needs level 1. A power above the strongest rod gives 0, meaning no rod is
            // enough.
            Assert.Equal(1, rodTable.getNeedLevelByPower(0));
            Assert.Equal(0, rodTable.getNeedLevelByPower(rods.Max(r => r.power) + 1));
        }

        [Fact]
        public void fishListsBySizeAndTheCatalogCountsActiveFish()
        {
            var fishTable = m_tables.getTable<FishTable>(eTable.Fish);
            int total = 0;
            // Loops over every size type, NONE included. Each list must hold only its own size,
            // and each real size needs at least two active fish. Summing the counts to rowCount
            // shows every fish lands in exactly one list.
            foreach (eSizeType size in Enum.GetValues(typeof(eSizeType)))
            {
                var sized = fishTable.getRowsBySizeType(size);
                Assert.All(sized, r => Assert.Equal(size, r.eSizeType));
                if (size != eSizeType.NONE)
                    Assert.True(2 <= sized.Count(r => r.active));
                total += sized.Count;
            }
            Assert.Equal(fishTable.rowCount, total);

            // The catalog counts only active fish, and its maxCount being below rowCount means at
            // least one fish is inactive.
            User.instance.initialize();
            Assert.Equal(rows<FishRow>(eTable.Fish).Count(r => r.active), User.instance.userCatalog.maxCount);
            Assert.True(User.instance.userCatalog.maxCount < fishTable.rowCount);
        }

        /// <summary>
        /// Every id a row names points at a row that exists, and every string the code or a row asks
        /// for has English text.
        /// </summary>
        [Fact]
        public void rowsReferToRowsAndStringsThatExist()
        {
            // A row exists when the generic lookup finds anything for the id.
            Func<eTable, int, bool> has = (table, id) => m_tables.getRow<TableRow>(table, id) != null;
            var strings = new List<int>();
            // Every eString value needs text. The loops below add the string ids that rows name.
            foreach (eString id in Enum.GetValues(typeof(eString)))
                strings.Add((int)id);

            foreach (var fish in rows<FishRow>(eTable.Fish))
            {
                strings.AddRange(new[] { fish.nameId, fish.descId });
                Assert.All(fish.habitatMapIds, id => Assert.True(has(eTable.Map, id)));
                // A chestId of 0 means the fish drops no chest.
                Assert.True(fish.chestId == 0 || has(eTable.Chest, fish.chestId));
            }
            foreach (var map in rows<MapRow>(eTable.Map))
            {
                strings.Add(map.mapNameId);
                Assert.True(has(eTable.Fish, map.openConditionFishId));
            }
            foreach (var quest in rows<QuestRow>(eTable.Quest))
            {
                strings.Add(quest.nameId);
                // Every fish a quest asks for must live on the quest's map. A missing fish row
                // makes getRow return null and the check throw, so that fails too.
                Assert.All(quest.fishIds, id => Assert.Contains(quest.mapId, m_tables.getRow<FishRow>(eTable.Fish, id).habitatMapIds));
            }
            foreach (var shop in rows<ShopRow>(eTable.Shop))
            {
                strings.AddRange(new[] { shop.titleId, shop.descId });
                Assert.True(has(eTable.Reward, shop.rewardId));
                // InApp-priced items need an InApp row. Any other price type needs an AdsSystem
                // row whose id is also an eAdsSystem member.
                Assert.True(shop.priceType == ePriceType.InApp ? has(eTable.InApp, shop.inAppId)
                    : has(eTable.AdsSystem, shop.adsSystemId) && Enum.IsDefined(typeof(eAdsSystem), shop.adsSystemId));
            }
            // The converse check: each eAdsSystem member has a row.
            foreach (eAdsSystem ads in Enum.GetValues(typeof(eAdsSystem)))
                Assert.True(has(eTable.AdsSystem, (int)ads));
            foreach (var chest in rows<ChestRow>(eTable.Chest))
                Assert.True(has(eTable.Reward, chest.rewardId) && Enum.IsDefined(typeof(eChest), chest.id));
            foreach (var reward in rows<RewardRow>(eTable.Reward))
                Assert.True(reward.rewardType != eRewardType.Package || has(eTable.RewardPackage, reward.rewardPackageId));
            foreach (var package in rows<RewardPackageRow>(eTable.RewardPackage))
                Assert.All(package.getPackageEnumerator(), p => Assert.True(has(eTable.Reward, p.rewardItemId)));
            foreach (var reserve in rows<DailyReserveRow>(eTable.DailyReserve))
                Assert.True(has(eTable.Reward, reserve.rewardId) && has(eTable.DailyReserve, reserve.nextId));
            foreach (var summon in rows<SummonRow>(eTable.Summon))
                Assert.True(has(eTable.Map, summon.mapId) && has(eTable.Fish, summon.summonFishId)
                    && m_tables.getRow<FishRow>(eTable.Fish, summon.getFirstCondition().fishId).habitatMapIds.Contains(summon.mapId));
            foreach (var item in rows<OptionItemRow>(eTable.OptionItem))
                strings.AddRange(new[] { item.nameId, item.descId });

            // Tutorials are reached by the eType number, since eTable has no Tutorial entry.
            var tutorials = m_tables.getTable<Table>((int)GameTableManager.eType.Tutorial);
            tutorials.forEach<TutorialRow>((id, row) =>
            {
                // nextId 0 ends a tutorial chain. A descId of 0 or less means the step has no
                // text.
                Assert.True(row.nextId == 0 || tutorials.getRow<TutorialRow>(row.nextId) != null);
                if (row.descId > 0)
                    strings.Add(row.descId);
            });
            // Tutorial ids named directly elsewhere, such as 2 and 300 in the user tests, must
            // exist.
            foreach (int id in new[] { 2, 5, 200, 300 })
                Assert.NotNull(tutorials.getRow<TutorialRow>(id));

            // The upgrade code takes ids 1..rowCount, each leading to the next, the last to None.
            foreach (var chain in new[] { rows<RodRow>(eTable.Rod).Select(r => (r.id, r.nextId)),
                rows<ReelRow>(eTable.Reel).Select(r => (r.id, r.nextId)), rows<FishLineRow>(eTable.FishLine).Select(r => (r.id, r.nextId)) })
                Assert.All(chain, r => Assert.Equal(r.id == chain.Count() ? (int)eTableId.None : r.id + 1, r.nextId));

            // StringHelper must give non-empty text for every collected id, duplicates included.
            Assert.All(strings, id => Assert.False(string.IsNullOrEmpty(StringHelper.get(id))));
            // The formatted form must insert its argument into the text.
            Assert.Contains("3", StringHelper.get(eString.NeedMoreRodLevel, 3));
        }
    }
}
