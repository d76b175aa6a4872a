/*
 * Adds enum-keyed access and whole-save operations to DataSerializer, using each eUserDataKey name
 * as the PlayerPrefs key. readAllData loads every record into the shared dictionary and
 * writeAllData saves them. The cloud methods pack the same twenty records into one CloudData JSON
 * string, optionally AES-encoded to UTF-8 bytes, and unpack it through setData, which saves each
 * record as it goes. The restore path merges a cloud RestoreData with local records in
 * getCompareRestoreData and returns JSON that setRestoreData applies. All of these share the one
 * dictionary, so records must be loaded before they are exported or merged.
 */
using Firebase.Analytics;
using Newtonsoft.Json;
using NLib;
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public class UserDataSerializer : DataSerializer
{
    /// <summary>
    /// Each enum overload passes key.ToString(), so the enum member name is the storage key and
    /// renaming a member orphans its saved entry.
    /// </summary>
    public R getData<T, R>(eUserDataKey key) where T : DataSerializerData, new() where R : SerializeData
    {
        return getData<T, R>(key.ToString());
    }

    public void setData<T, R>(eUserDataKey key, R data) where T : DataSerializerData, new() where R : SerializeData
    {
        setData<T, R>(key.ToString(), data);
    }
    
    public void writeData<T, R>(eUserDataKey key) where T : DataSerializerData, new() where R : SerializeData
    {
        writeData<T, R>(key.ToString());
    }

    public void readData<T, R>(eUserDataKey key) where T : DataSerializerData, new() where R : SerializeData
    {
        readData<T, R>(key.ToString());
    }

    /// <summary>
    /// Saves the twenty records one at a time, each with its own PlayerPrefs.Save. A key that was
    /// never read or set has no entry, so the JSON text null is stored for it.
    /// </summary>
    public void writeAllData()
    {
        writeData<UserInfoData, UserInfoData.Data>(eUserDataKey.Info);
        writeData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency);
        writeData<UserOptionItemData, UserOptionItemData.Data>(eUserDataKey.OptionItem);
        writeData<UserChestData, UserChestData.Data>(eUserDataKey.Chest);
        
        writeData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew);
        writeData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat);
        writeData<UserCarryData, UserCarryData.Data>(eUserDataKey.Carry);
        writeData<UserQuestData, UserQuestData.Data>(eUserDataKey.Quest);

        writeData<UserRodData, UserRodData.Data>(eUserDataKey.Rod);
        writeData<UserReelData, UserReelData.Data>(eUserDataKey.Reel);
        writeData<UserFishLineData, UserFishLineData.Data>(eUserDataKey.FishLine);

        writeData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium);
        writeData<UserCatalogData, UserCatalogData.Data>(eUserDataKey.Catalog);
        writeData<UserMapData, UserMapData.Data>(eUserDataKey.Map);
        writeData<UserDailyReserveData, UserDailyReserveData.Data>(eUserDataKey.DailyReserve);
        writeData<UserTutorialData, UserTutorialData.Data>(eUserDataKey.Tutorial);
        writeData<UserShopFreeGoldData, UserShopFreeGoldData.Data>(eUserDataKey.ShopFreeGold);

        writeData<UserSummonData, UserSummonData.Data>(eUserDataKey.Summon);
        writeData<UserStatusData, UserStatusData.Data>(eUserDataKey.Status);
        writeData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait);
    }

    /// <summary>
    /// Loads keys in the same order as writeAllData. Each stored key is decoded and handed to
    /// setData, which writes it back at once. A missing key gets only an in-memory default. A
    /// failure on one key is logged inside readData, and the remaining keys still load.
    /// </summary>
    public void readAllData()
    {
        readData<UserInfoData, UserInfoData.Data>(eUserDataKey.Info);
        readData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency);
        readData<UserOptionItemData, UserOptionItemData.Data>(eUserDataKey.OptionItem);
        readData<UserChestData, UserChestData.Data>(eUserDataKey.Chest);

        readData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew);
        readData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat);
        readData<UserCarryData, UserCarryData.Data>(eUserDataKey.Carry);
        readData<UserQuestData, UserQuestData.Data>(eUserDataKey.Quest);

        readData<UserRodData, UserRodData.Data>(eUserDataKey.Rod);
        readData<UserReelData, UserReelData.Data>(eUserDataKey.Reel);
        readData<UserFishLineData, UserFishLineData.Data>(eUserDataKey.FishLine);

        readData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium);
        readData<UserCatalogData, UserCatalogData.Data>(eUserDataKey.Catalog);
        readData<UserMapData, UserMapData.Data>(eUserDataKey.Map);
        readData<UserDailyReserveData, UserDailyReserveData.Data>(eUserDataKey.DailyReserve);
        readData<UserTutorialData, UserTutorialData.Data>(eUserDataKey.Tutorial);
        readData<UserShopFreeGoldData, UserShopFreeGoldData.Data>(eUserDataKey.ShopFreeGold);

        readData<UserSummonData, UserSummonData.Data>(eUserDataKey.Summon);
        readData<UserStatusData, UserStatusData.Data>(eUserDataKey.Status);
        readData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait);
    }

    /// <summary>
    /// Builds a CloudData from the in-memory records. A key with no dictionary entry yields null,
    /// replacing the field's default instance, so that property is serialized as null.
    /// </summary>
    private string serializeCloudData()
    {
        var cloudData = new CloudData();

        cloudData.userInfoData = getData<UserInfoData, UserInfoData.Data>(eUserDataKey.Info);
        cloudData.userCurrencyData = getData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency);
        cloudData.userOptionItemData = getData<UserOptionItemData, UserOptionItemData.Data>(eUserDataKey.OptionItem);
        cloudData.userChestData = getData<UserChestData, UserChestData.Data>(eUserDataKey.Chest);

        cloudData.userCrewData = getData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew);
        cloudData.userBoatData = getData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat);
        cloudData.userCarryData = getData<UserCarryData, UserCarryData.Data>(eUserDataKey.Carry);
        cloudData.userQuestData = getData<UserQuestData, UserQuestData.Data>(eUserDataKey.Quest);

        cloudData.userRodData = getData<UserRodData, UserRodData.Data>(eUserDataKey.Rod);
        cloudData.userReelData = getData<UserReelData, UserReelData.Data>(eUserDataKey.Reel);
        cloudData.userFishLineData = getData<UserFishLineData, UserFishLineData.Data>(eUserDataKey.FishLine);

        cloudData.userAquariumData = getData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium);
        cloudData.userCatalogData = getData<UserCatalogData, UserCatalogData.Data>(eUserDataKey.Catalog);
        cloudData.userMapData = getData<UserMapData, UserMapData.Data>(eUserDataKey.Map);
        cloudData.userDailyReserveData = getData<UserDailyReserveData, UserDailyReserveData.Data>(eUserDataKey.DailyReserve);
        cloudData.userTutorialData = getData<UserTutorialData, UserTutorialData.Data>(eUserDataKey.Tutorial);
        cloudData.userShopFreeGold = getData<UserShopFreeGoldData, UserShopFreeGoldData.Data>(eUserDataKey.ShopFreeGold);

        cloudData.userSummonData = getData<UserSummonData, UserSummonData.Data>(eUserDataKey.Summon);
        cloudData.userStatusData = getData<UserStatusData, UserStatusData.Data>(eUserDataKey.Status);
        cloudData.userContinuousLoginBaitData = getData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait);

        return JsonConvert.SerializeObject(cloudData);
    }

    /// <summary>
    /// Nothing here catches exceptions. Invalid JSON throws from DeserializeObject, and the JSON
    /// text null gives a null cloudData that throws on the first field access; both happen before
    /// any record is replaced. Otherwise each setData saves its key immediately, one write per
    /// record.
    /// </summary>
    private void deserializeCloudData(string json)
    {
        var cloudData = JsonConvert.DeserializeObject<CloudData>(json);

        setData<UserInfoData, UserInfoData.Data>(eUserDataKey.Info, cloudData.userInfoData);
        setData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency, cloudData.userCurrencyData);
        setData<UserOptionItemData, UserOptionItemData.Data>(eUserDataKey.OptionItem, cloudData.userOptionItemData);
        setData<UserChestData, UserChestData.Data>(eUserDataKey.Chest, cloudData.userChestData);

        setData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew, cloudData.userCrewData);
        setData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat, cloudData.userBoatData);
        setData<UserCarryData, UserCarryData.Data>(eUserDataKey.Carry, cloudData.userCarryData);
        setData<UserQuestData, UserQuestData.Data>(eUserDataKey.Quest, cloudData.userQuestData);

        setData<UserRodData, UserRodData.Data>(eUserDataKey.Rod, cloudData.userRodData);
        setData<UserReelData, UserReelData.Data>(eUserDataKey.Reel, cloudData.userReelData);
        setData<UserFishLineData, UserFishLineData.Data>(eUserDataKey.FishLine, cloudData.userFishLineData);

        setData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium, cloudData.userAquariumData);
        setData<UserCatalogData, UserCatalogData.Data>(eUserDataKey.Catalog, cloudData.userCatalogData);
        setData<UserMapData, UserMapData.Data>(eUserDataKey.Map, cloudData.userMapData);
        setData<UserDailyReserveData, UserDailyReserveData.Data>(eUserDataKey.DailyReserve, cloudData.userDailyReserveData);
        setData<UserTutorialData, UserTutorialData.Data>(eUserDataKey.Tutorial, cloudData.userTutorialData);
        setData<UserShopFreeGoldData, UserShopFreeGoldData.Data>(eUserDataKey.ShopFreeGold, cloudData.userShopFreeGold);

        setData<UserSummonData, UserSummonData.Data>(eUserDataKey.Summon, cloudData.userSummonData);
        setData<UserStatusData, UserStatusData.Data>(eUserDataKey.Status, cloudData.userStatusData);
        setData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait, cloudData.userContinuousLoginBaitData);
    }

    /// <summary>
    /// CloudData JSON, then AES.Encode with the class key and IV, then UTF-8 bytes;
    /// setParseCloudData(byte[]) reverses exactly these steps.
    /// </summary>
    public byte[] getParseCloudDataToByte()
    {
        return System.Text.Encoding.UTF8.GetBytes(AES.Encode(serializeCloudData(), AES_KEY, AES_IV));
    }

    /// <summary>
    /// Returns plain JSON with no encoding; its counterpart is the string overload of
    /// setParseCloudData, not the byte one.
    /// </summary>
    public string getParseCloudDataToString()
    {
        return serializeCloudData();
    }

    /// <summary>
    /// Expects bytes from getParseCloudDataToByte: UTF-8 decode, AES decode, then the full replace
    /// in deserializeCloudData. Unlike readData, failures here are not caught and reach the caller.
    /// </summary>
    public void setParseCloudData(byte[] bytes)
    {
        var decodeText = AES.Decode(System.Text.Encoding.UTF8.GetString(bytes), AES_KEY, AES_IV);

        deserializeCloudData(decodeText);
    }

    /// <summary>
    /// Takes plain JSON as produced by getParseCloudDataToString; AES-encoded text passed here
    /// fails JSON parsing.
    /// </summary>
    public void setParseCloudData(string str)
    {
        deserializeCloudData(str);
    }

    /// <summary>
    /// Accepts the JSON form that getRestoreData returns.
    /// </summary>
    public void setRestoreData(string loadData)
    {
        setRestoreData(JsonConvert.DeserializeObject<RestoreData>(loadData));
    }

    /// <summary>
    /// Overwrites only the nine restore records, leaving currency, quests, chests and the other
    /// keys as they are. Each setData saves immediately, and a null loadData throws on the first
    /// field access.
    /// </summary>
    public void setRestoreData(RestoreData loadData)
    {
        setData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew, loadData.userCrewData);
        setData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat, loadData.userBoatData);

        setData<UserInfoData, UserInfoData.Data>(eUserDataKey.Info, loadData.userInfoData);
        setData<UserMapData, UserMapData.Data>(eUserDataKey.Map, loadData.userMapData);
        setData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium, loadData.userAquariumData);

        setData<UserRodData, UserRodData.Data>(eUserDataKey.Rod, loadData.userRodData);
        setData<UserReelData, UserReelData.Data>(eUserDataKey.Reel, loadData.userReelData);
        setData<UserFishLineData, UserFishLineData.Data>(eUserDataKey.FishLine, loadData.userFishLineData);

        setData<UserCatalogData, UserCatalogData.Data>(eUserDataKey.Catalog, loadData.userCatalogData);
    }

    /// <summary>
    /// Merges the cloud copy (loadData) with the local records, field by field, and returns the
    /// result. Cloud objects are changed in place and reused as result fields. When both sides
    /// exist, the rules below apply; when only one exists, that object is returned unchanged; when
    /// neither exists, the result field stays null.
    /// </summary>
    private RestoreData getCompareRestoreData(RestoreData loadData)
    {
        var resultRestoreData = new RestoreData();

        var localCrewData = getData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew);
        var localBoatData = getData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat);
        var localMapData = getData<UserMapData, UserMapData.Data>(eUserDataKey.Map);
        var localCatalogData = getData<UserCatalogData, UserCatalogData.Data>(eUserDataKey.Catalog);
        var localAquariumData = getData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium);
        var localinfoData = getData<UserInfoData, UserInfoData.Data>(eUserDataKey.Info);

        var localRodData = getData<UserRodData, UserRodData.Data>(eUserDataKey.Rod);
        var localReelData = getData<UserReelData, UserReelData.Data>(eUserDataKey.Reel);
        var localFishLineData = getData<UserFishLineData, UserFishLineData.Data>(eUserDataKey.FishLine);

        // Local records are already fetched but unused here, so a null loadData gives a result
        // with every field null, not the local data.
        if (loadData == null)
        {
            return resultRestoreData;
        }

        var cloudCrewData = loadData.userCrewData;
        // Crews become the cloud list plus any local crew whose tableId the cloud lacks, added
        // with only tableId; cloud-only crews are kept. In this branch, the equipped id comes from
        // local.
        if (cloudCrewData != null && localCrewData != null)
        {
            for (int i = 0; i < localCrewData.crewDatas.Count; i++)
            {
                // FirstOrDefault returns null when no cloud entry has this tableId, which marks
                // the local crew as missing from the cloud.
                var cloudCrewData_t = cloudCrewData.crewDatas.Where(d => localCrewData.crewDatas[i].tableId == d.tableId).FirstOrDefault();

                if (cloudCrewData_t == null)
                {
                    var newData = new UserCrewData.CrewData();
                    newData.tableId = localCrewData.crewDatas[i].tableId;

                    cloudCrewData.crewDatas.Add(newData);
                }
            }

            cloudCrewData.m_equipId = localCrewData.m_equipId;

            resultRestoreData.userCrewData = cloudCrewData;
        }
        else if (cloudCrewData == null && localCrewData != null)
        {
            resultRestoreData.userCrewData = localCrewData;
        }
        else if (cloudCrewData != null && localCrewData == null)
        {
            resultRestoreData.userCrewData = cloudCrewData;
        }

        var cloudBoatData = loadData.userBoatData;
        // Boats follow the crew rule: a union by tableId, local-only boats added by id alone, and
        // equipId taken from local.
        if (cloudBoatData != null && localBoatData != null)
        {
            for (int i = 0; i < localBoatData.boatDatas.Count; i++)
            {
                var cloudBoatData_t = cloudBoatData.boatDatas.Where(d => localBoatData.boatDatas[i].tableId == d.tableId).FirstOrDefault();

                if (cloudBoatData_t == null)
                {
                    var newData = new UserBoatData.BoatData();
                    newData.tableId = localBoatData.boatDatas[i].tableId;

                    cloudBoatData.boatDatas.Add(newData);
                }
            }

            cloudBoatData.equipId = localBoatData.equipId;

            resultRestoreData.userBoatData = cloudBoatData;
        }
        else if (cloudBoatData == null && localBoatData != null)
        {
            resultRestoreData.userBoatData = localBoatData;
        }
        else if (cloudBoatData != null && localBoatData == null)
        {
            resultRestoreData.userBoatData = cloudBoatData;
        }

        var cloudMapData = loadData.userMapData;
        // Local-only maps are appended with just their tableId, so their isEntry starts false. For
        // a map on both sides, isEntry can only be raised: cloud false and local true give true,
        // and cloud true with local false stays true. curMapId is taken from local.
        if (cloudMapData != null && localMapData != null)
        {
            for (int i = 0; i < localMapData.mapDatas.Count; i++)
            {
                var cloudMapData_t = cloudMapData.mapDatas.Where(d => localMapData.mapDatas[i].tableId == d.tableId).FirstOrDefault();

                if (cloudMapData_t == null)
                {
                    var newData = new UserMapData.MapData();
                    newData.tableId = localMapData.mapDatas[i].tableId;

                    cloudMapData.mapDatas.Add(newData);
                }
                else
                {
                    if (localMapData.mapDatas[i].isEntry)
                    {
                        cloudMapData_t.isEntry = localMapData.mapDatas[i].isEntry;
                    }
                }
            }

            cloudMapData.curMapId = localMapData.curMapId;

            resultRestoreData.userMapData = cloudMapData;
        }
        else if (cloudMapData == null && localMapData != null)
        {
            resultRestoreData.userMapData = localMapData;
        }
        else if (cloudMapData != null && localMapData == null)
        {
            resultRestoreData.userMapData = cloudMapData;
        }

        var cloudCatalogData = loadData.userCatalogData;
        // Union of fish ids with cloud order first; for example, cloud [1, 3] and local [3, 4]
        // give [1, 3, 4].
        if (cloudCatalogData != null && localCatalogData != null)
        {
            for (int i = 0; i < localCatalogData.fishIds.Count; i++)
            {
                if (!cloudCatalogData.fishIds.Contains(localCatalogData.fishIds[i]))
                {
                    cloudCatalogData.fishIds.Add(localCatalogData.fishIds[i]);
                }
            }
            
            resultRestoreData.userCatalogData = cloudCatalogData;
        }
        else if (cloudCatalogData == null && localCatalogData != null)
        {
            resultRestoreData.userCatalogData = localCatalogData;
        }
        else if (cloudCatalogData != null && localCatalogData == null)
        {
            resultRestoreData.userCatalogData = cloudCatalogData;
        }

        var cloudAquariumData = loadData.userAquariumData;
        // A local-only aquarium is appended with its tableId and slotCount, leaving safeGold 0, no
        // feed time and an empty fish list. For one on both sides, slotCount takes the larger
        // value, while safeGold, feedSchedulerTime and fishDatas come from local.
        if (cloudAquariumData != null && localAquariumData != null)
        {
            for (int i = 0; i < localAquariumData.aquariumDatas.Count; i++)
            {
                var cloudAquariumData_t = cloudAquariumData.aquariumDatas.Where(d => localAquariumData.aquariumDatas[i].tableId == d.tableId).FirstOrDefault();

                if (cloudAquariumData_t == null)
                {
                    var newData = new UserAquariumData.AquariumData();
                    newData.tableId = localAquariumData.aquariumDatas[i].tableId;
                    newData.slotCount = localAquariumData.aquariumDatas[i].slotCount;
                    
                    cloudAquariumData.aquariumDatas.Add(newData);
                }
                else
                {
                    // Cloud 4 and local 6 give 6; cloud 6 and local 4 keep 6.
                    if (cloudAquariumData_t.slotCount < localAquariumData.aquariumDatas[i].slotCount)
                    {
                        cloudAquariumData_t.slotCount = localAquariumData.aquariumDatas[i].slotCount;
                    }

                    cloudAquariumData_t.safeGold = localAquariumData.aquariumDatas[i].safeGold;
                    cloudAquariumData_t.feedSchedulerTime = localAquariumData.aquariumDatas[i].feedSchedulerTime;
                    // The local list object itself is assigned, not copied, so the result and the
                    // local record refer to the same list.
                    cloudAquariumData_t.fishDatas = localAquariumData.aquariumDatas[i].fishDatas;
                }
            }

            resultRestoreData.userAquariumData = cloudAquariumData;
        }
        else if (cloudAquariumData == null && localAquariumData != null)
        {
            resultRestoreData.userAquariumData = localAquariumData;
        }
        else if (cloudAquariumData != null && localAquariumData == null)
        {
            resultRestoreData.userAquariumData = cloudAquariumData;
        }

        var cloudRodData = loadData.userRodData;
        // Rod, reel and line each keep the larger tableId: cloud 3 and local 5 give 5, and cloud 5
        // and local 3 keep 5.
        if (cloudRodData != null && localRodData != null)
        {
            if (cloudRodData.tableId < localRodData.tableId)
            {
                cloudRodData.tableId = localRodData.tableId;
            }

            resultRestoreData.userRodData = cloudRodData;
        }
        else if (cloudRodData == null && localRodData != null)
        {
            resultRestoreData.userRodData = localRodData;
        }
        else if (cloudRodData != null && localRodData == null)
        {
            resultRestoreData.userRodData = cloudRodData;
        }

        var cloudReelData = loadData.userReelData;
        if (cloudReelData != null && localReelData != null)
        {
            if (cloudReelData.tableId < localReelData.tableId)
            {
                cloudReelData.tableId = localReelData.tableId;
            }

            resultRestoreData.userReelData = cloudReelData;
        }
        else if (cloudReelData == null && localReelData != null)
        {
            resultRestoreData.userReelData = localReelData;
        }
        else if (cloudReelData != null && localReelData == null)
        {
            resultRestoreData.userReelData = cloudReelData;
        }

        var cloudFishLineData = loadData.userFishLineData;
        if (cloudFishLineData != null && localFishLineData != null)
        {
            if (cloudFishLineData.tableId < localFishLineData.tableId)
            {
                cloudFishLineData.tableId = localFishLineData.tableId;
            }

            resultRestoreData.userFishLineData = cloudFishLineData;
        }
        else if (cloudFishLineData == null && localFishLineData != null)
        {
            resultRestoreData.userFishLineData = localFishLineData;
        }
        else if (cloudFishLineData != null && localFishLineData == null)
        {
            resultRestoreData.userFishLineData = cloudFishLineData;
        }

        var cloudInfoData = loadData.userInfoData;
        // Info is the reverse of the other records: the local record is returned, and from the
        // cloud only isNoAds is taken, and only when true. A true flag on either side therefore
        // survives the merge, while sound settings, counters and review flags stay local.
        if (cloudInfoData != null && localinfoData != null)
        {
            if(cloudInfoData.isNoAds)   // 광고 제거했을시...
            {
                localinfoData.isNoAds = cloudInfoData.isNoAds;
            }

            resultRestoreData.userInfoData = localinfoData;
        }
        else if (cloudInfoData == null && localinfoData != null)
        {
            resultRestoreData.userInfoData = localinfoData;
        }
        else if (cloudInfoData != null && localinfoData == null)
        {
            resultRestoreData.userInfoData = cloudInfoData;
        }

        return resultRestoreData;
    }

    /// <summary>
    /// Merges cloud RestoreData JSON with local records and returns the merged JSON for
    /// setRestoreData. A null or empty string is merged as null, which yields JSON whose fields are
    /// all null.
    /// </summary>
    public string getRestoreData(string json)
    {
        RestoreData resultData = null;
        if (!string.IsNullOrEmpty(json))
        {
            resultData = getCompareRestoreData(JsonConvert.DeserializeObject<RestoreData>(json));
        }
        else
        {
            resultData = getCompareRestoreData(resultData);
        }

        return JsonConvert.SerializeObject(resultData);
    }

    /// <summary>
    /// Checks PlayerPrefs only. It returns false as soon as any eUserDataKey member name exists as
    /// a key, and true otherwise. Records that readData created in memory for absent keys do not
    /// count until they are written.
    /// </summary>
    public static bool isDataEmpty()
    {
        var enums = Enum.GetValues(typeof(eUserDataKey));

        foreach (eUserDataKey enumData in enums)
        {
            if (PlayerPrefs.HasKey(enumData.ToString()))
            {
                return false;
            }
        }

        return true;
    }
}
