/*
 * Tests the save layer end to end through UserDataSerializer and the file-backed PlayerPrefs. The
 * cases are one value written and read back after the preferences file is reloaded, an unsaved key
 * read from an empty file, all keys packed into cloud bytes and unpacked onto a second empty file,
 * and the merge of cloud RestoreData JSON into local saves. Each test points PlayerPrefs at its
 * own random temp file, so isDataEmpty starts true and no test sees another's writes. A fresh
 * serializer must call readData or readAllData before getData returns anything.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The save-data layer through the game's UserDataSerializer, each test on its own
    /// preferences file.
    /// </summary>
    public class SaveDataTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// random file name under the temp folder.
        /// </summary>
        private readonly string m_prefsPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");

        public SaveDataTests()
        {
            // Set before any test body runs, so the first isDataEmpty check and every write in the
            // test go to that file.
            PlayerPrefs.filePath = m_prefsPath;
        }

        [Fact]
        public void savedValueIsEncryptedAndSurvivesARestart()
        {
            Assert.True(UserDataSerializer.isDataEmpty());

            // A throwaway serializer is enough to write: the checks below read PlayerPrefs
            // directly under the key text "Currency", the enum member's name.
            new UserDataSerializer().setData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency,
                new UserCurrencyData.Data { gold = 98765 });

            Assert.False(UserDataSerializer.isDataEmpty());
            string stored = PlayerPrefs.GetString("Currency");
            // The stored string must hold neither the field name nor the number in plain text, so
            // a raw JSON write would fail here.
            Assert.DoesNotContain("gold", stored);
            Assert.DoesNotContain("98765", stored);

            // Reloading the preferences file stands for a restart.
            PlayerPrefs.filePath = m_prefsPath;
            // A new serializer holds nothing in memory, so getData can return 98765 only if
            // readData decoded the stored string from the reloaded file.
            var serializer = new UserDataSerializer();
            serializer.readData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency);
            Assert.Equal(98765, serializer.getData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency).gold);
        }

        [Fact]
        public void keyNeverSavedReadsEmptyAndWritesNothing()
        {
            var serializer = new UserDataSerializer();
            // Reading every key from an empty file creates none: HasKey stays false, isDataEmpty
            // stays true, and getData yields null rather than a default object.
            serializer.readAllData();

            Assert.Null(serializer.getData<UserRodData, UserRodData.Data>(eUserDataKey.Rod));
            Assert.False(PlayerPrefs.HasKey("Rod"));
            Assert.True(UserDataSerializer.isDataEmpty());
        }

        [Fact]
        public void cloudBackupBytesRestoreEveryKey()
        {
            var serializer = new UserDataSerializer();
            serializer.setData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency, new UserCurrencyData.Data { gold = 500 });
            serializer.setData<UserTutorialData, UserTutorialData.Data>(eUserDataKey.Tutorial,
                new UserTutorialData.Data { completeIds = new List<int> { 2, 5 } });
            // Packs the saved keys into one byte array; the next check shows the bytes are not
            // plain UTF-8 text carrying RestoreData's section names.
            byte[] bytes = serializer.getParseCloudDataToByte();
            Assert.DoesNotContain("userCurrencyData", System.Text.Encoding.UTF8.GetString(bytes));

            // A second fresh file stands for another device; the first file keeps its data but is
            // no longer read.
            PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            Assert.True(UserDataSerializer.isDataEmpty());
            // setParseCloudData writes the unpacked keys into the new file, and a third serializer
            // reads them back, so the values come from PlayerPrefs and not from an object in
            // memory.
            new UserDataSerializer().setParseCloudData(bytes);

            var restored = new UserDataSerializer();
            restored.readAllData();
            Assert.Equal(500, restored.getData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency).gold);
            Assert.Equal(new[] { 2, 5 }, restored.getData<UserTutorialData, UserTutorialData.Data>(eUserDataKey.Tutorial).completeIds);
        }

        [Fact]
        public void restoreMergesCloudIntoLocalByTheStatedRules()
        {
            var local = new UserDataSerializer();
            local.setData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew, new UserCrewData.Data
            {
                m_equipId = 2,
                crewDatas = { new UserCrewData.CrewData { tableId = 1 }, new UserCrewData.CrewData { tableId = 2 } }
            });
            local.setData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat, new UserBoatData.Data
            {
                equipId = 1,
                boatDatas = { new UserBoatData.BoatData { tableId = 1 } }
            });
            local.setData<UserMapData, UserMapData.Data>(eUserDataKey.Map, new UserMapData.Data
            {
                curMapId = 2,
                mapDatas = { new UserMapData.MapData { tableId = 1, isEntry = true }, new UserMapData.MapData { tableId = 2, isEntry = true } }
            });
            local.setData<UserCatalogData, UserCatalogData.Data>(eUserDataKey.Catalog, new UserCatalogData.Data { fishIds = { 1, 2 } });
            local.setData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium, new UserAquariumData.Data
            {
                aquariumDatas =
                {
                    new UserAquariumData.AquariumData
                    {
                        tableId = 1, slotCount = 5, safeGold = 100,
                        fishDatas = { new UserAquariumData.AquariumFishData { fishId = 3 } }
                    }
                }
            });
            local.setData<UserRodData, UserRodData.Data>(eUserDataKey.Rod, new UserRodData.Data { tableId = 5 });
            local.setData<UserReelData, UserReelData.Data>(eUserDataKey.Reel, new UserReelData.Data { tableId = 2 });
            local.setData<UserInfoData, UserInfoData.Data>(eUserDataKey.Info, new UserInfoData.Data { caughtFishCount = 42 });

            var cloud = new RestoreData
            {
                userCrewData = new UserCrewData.Data { m_equipId = 3, crewDatas = { new UserCrewData.CrewData { tableId = 3 } } },
                userBoatData = new UserBoatData.Data { equipId = 2, boatDatas = { new UserBoatData.BoatData { tableId = 2 } } },
                userMapData = new UserMapData.Data
                {
                    curMapId = 3,
                    mapDatas = { new UserMapData.MapData { tableId = 2 }, new UserMapData.MapData { tableId = 3, isEntry = true } }
                },
                userCatalogData = new UserCatalogData.Data { fishIds = { 3 } },
                userAquariumData = new UserAquariumData.Data
                {
                    aquariumDatas = { new UserAquariumData.AquariumData { tableId = 1, slotCount = 3, safeGold = 999 } }
                },
                userRodData = new UserRodData.Data { tableId = 7 },
                userReelData = new UserReelData.Data { tableId = 1 },
                userInfoData = new UserInfoData.Data { isNoAds = true, caughtFishCount = 1 },
            };

            // getRestoreData takes the cloud side as RestoreData JSON, merges it with the local
            // saves and returns JSON. The assertions give the rules: crews, boats, maps and
            // catalog fish are unions by id (crews 1,2 plus 3 give 1,2,3). The equipped crew and
            // boat and the current map stay local. A map entered on either side stays entered. The
            // local tank keeps its 5 slots, 100 gold and fish over the cloud's 3 and 999. Rod and
            // reel take the higher id (5 vs 7 gives 7).
            var result = JsonConvert.DeserializeObject<RestoreData>(local.getRestoreData(JsonConvert.SerializeObject(cloud)));

            Assert.Equal(new[] { 1, 2, 3 }, result.userCrewData.crewDatas.Select(d => d.tableId).OrderBy(id => id));
            Assert.Equal(2, result.userCrewData.m_equipId);
            Assert.Equal(new[] { 1, 2 }, result.userBoatData.boatDatas.Select(d => d.tableId).OrderBy(id => id));
            Assert.Equal(1, result.userBoatData.equipId);

            Assert.Equal(new[] { 1, 2, 3 }, result.userMapData.mapDatas.Select(d => d.tableId).OrderBy(id => id));
            Assert.True(result.userMapData.mapDatas.Single(d => d.tableId == 2).isEntry);
            Assert.True(result.userMapData.mapDatas.Single(d => d.tableId == 3).isEntry);
            Assert.Equal(2, result.userMapData.curMapId);
            Assert.Equal(new[] { 1, 2, 3 }, result.userCatalogData.fishIds.OrderBy(id => id));

            var tank = result.userAquariumData.aquariumDatas.Single();
            Assert.Equal(5, tank.slotCount);
            Assert.Equal(100, tank.safeGold);
            Assert.Equal(3, tank.fishDatas.Single().fishId);

            Assert.Equal(7, result.userRodData.tableId);
            Assert.Equal(2, result.userReelData.tableId);
            Assert.True(result.userInfoData.isNoAds);
            Assert.Equal(42, result.userInfoData.caughtFishCount);
            // No line on either side leaves that section empty.
            Assert.Null(result.userFishLineData);

            // An empty cloud string yields a result whose sections are null, despite the local
            // saves made above.
            var empty = JsonConvert.DeserializeObject<RestoreData>(local.getRestoreData(""));
            Assert.Null(empty.userCrewData);
            Assert.Null(empty.userInfoData);
        }
    }
}
