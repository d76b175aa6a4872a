/*
 * Records which fish ids the player has discovered, each id once. A new discovery saves right away
 * and logs a Firebase Analytics event named after the id. count against maxCount, the fish table's
 * active row count, gives catalog progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NLib;

public class UserCatalog : UserBase
{
    public int count { get { return m_fishIds.Count; } }
    public int maxCount { get { return NonMonoSingleton<GameTableManager>.instance.getTable<FishTable>(eTable.Fish).activeRowCount; } }

    private List<int> m_fishIds = new List<int>();

    public override void initialize()
    {
        base.initialize();
    }

    /// <summary>
    /// Repeated ids are ignored, so the save and the analytics event happen only on the first
    /// catch.
    /// </summary>
    public void addFish(int fishId)
    {
        if (!containFish(fishId))
        {
            m_fishIds.Add(fishId);

            saveData();
			
			FirebaseAnalytics.logEvent("EventCatalogFish_"+fishId );
        }
    }

    public bool containFish(int fishId)
    {
        return m_fishIds.Contains(fishId);
    }

    public override void setData(SerializeData data)
    {
        if (!isInitialized)
            return;

        if (null == data)
            return;

        // Clear
        m_fishIds.Clear();

        var serializeData = data as UserCatalogData.Data;
        for (int i = 0; i < serializeData.fishIds.Count; i++)
        {
            m_fishIds.Add(serializeData.fishIds[i]);
        }
    }

    public override void saveData()
    {
        if (!isInitialized)
            return;

        UserCatalogData.Data serializeData = new UserCatalogData.Data();
        // The serialized data shares the live list rather than a copy.
        serializeData.fishIds = m_fishIds;

        UserDataSerializer serializer = new UserDataSerializer();
        serializer.setData<UserCatalogData, UserCatalogData.Data>(eUserDataKey.Catalog, serializeData);
    }
}
