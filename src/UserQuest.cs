/*
 * Tracks one quest per eQuestSlot value: the Quest table row assigned to that slot and the fish
 * ids already caught for it. A caught fish reaches addFishId, which credits it to every slot whose
 * quest lists it, posts bookmark and mini-quest refresh messages and saves; completeQuest pushes
 * all of a quest's fish through that same path. refreshQuest draws a new random row for a slot
 * from the maps the player has acquired and clears its progress. setData loads saved slots, or,
 * when nothing is saved, draws fresh quests and saves them at once.
 */
using System;
using System.Collections.Generic;
using NLib;

public class UserQuest : UserBase
{
    /// <summary>
    /// Every slot, NONE included, gets an entry in initialize with tableId 0 and no caught fish.
    /// </summary>
    private Dictionary<eQuestSlot, Quest> m_quests = new Dictionary<eQuestSlot, Quest>();

    public bool isShowedToast { get; set; }
    
    public override void initialize()
    {
        base.initialize();

        foreach (eQuestSlot item in Enum.GetValues(typeof(eQuestSlot)))
        {
            m_quests.Add(item, new Quest());
        }
    }
    
    public Dictionary<eQuestSlot, Quest>.Enumerator getEnumerator()
    {
        return m_quests.GetEnumerator();
    }
    
    /// <summary>
    /// Goes through User.userQuest rather than calling this instance directly, and feeds every fish
    /// of the slot's quest to addFishId, so all slots that share those fish are credited. Saving
    /// happens inside addFishId for each newly added fish.
    /// </summary>
    public void completeQuest(eQuestSlot eSlot)
    {
        if (m_quests.TryGetValue(eSlot, out Quest quest))
        {
            QuestRow questRow = NonMonoSingleton<GameTableManager>.instance.getRow<QuestRow>(eTable.Quest, quest.tableId);
            List<int>.Enumerator fishEnumerator = questRow.getFishEnumerator();
            while(fishEnumerator.MoveNext())
            {
                NonMonoSingleton<User>.instance.userQuest.addFishId(fishEnumerator.Current);
            }
            
            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshQuestMini());
        }
    }

    /// <summary>
    /// Counts the quest row's fish that are not yet caught: fish 3, 5 and 7 with only 5 caught
    /// gives 2. Unknown slots give 0.
    /// </summary>
    public int getRemainCount(eQuestSlot eSlot)
    {
        int count = 0;
        
        if (m_quests.TryGetValue(eSlot, out Quest quest))
        {
            QuestRow questRow = NonMonoSingleton<GameTableManager>.instance.getRow<QuestRow>(eTable.Quest, quest.tableId);
            List<int>.Enumerator fishEnumerator = questRow.getFishEnumerator();
            while(fishEnumerator.MoveNext())
            {
                if (!quest.completeFishIds.Contains(fishEnumerator.Current))
                {
                    ++count;
                }
            }
        }

        return count;
    }

    public int getQuestId(eQuestSlot eSlot)
    {
        if (m_quests.TryGetValue(eSlot, out Quest quest))
        {
            return quest.tableId;
        }
        
        return 0;
    }

    /// <summary>
    /// Returns the new row id, or 0 for a slot not in the map; the caught list is cleared so
    /// progress does not carry over to the new quest.
    /// </summary>
    public int refreshQuest(eQuestSlot eSlot)
    {
        if (m_quests.TryGetValue(eSlot, out Quest quest))
        {
            QuestTable questTable = NonMonoSingleton<GameTableManager>.instance.getTable<QuestTable>(eTable.Quest);
            quest.tableId = questTable.getRandRowBySlotIdx(eSlot, NonMonoSingleton<User>.instance.userMap.getAcquired()).id;
            quest.completeFishIds.Clear();

            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshQuestMini());
            
            saveData();
            return quest.tableId;
        }

        return 0;
    }
    
    /// <summary>
    /// Slots with tableId 0 are skipped. A fish already recorded for a slot changes nothing there,
    /// so a repeated catch sends no extra messages or saves; each slot that newly gains the fish
    /// saves once.
    /// </summary>
    public void addFishId(int fishId)
    {
        QuestTable questTable = NonMonoSingleton<GameTableManager>.instance.getTable<QuestTable>(eTable.Quest);
        foreach (var item in m_quests)
        {
            Quest quest = item.Value;
            if (0 < quest.tableId)
            {
                QuestRow questRow = questTable.getRow<QuestRow>(quest.tableId);
                if (questRow.containFishId(fishId))
                {
                    if (!quest.completeFishIds.Contains(fishId))
                    {
                        quest.completeFishIds.Add(fishId);

                        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshBookMarker());
                        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshQuestMini());
                        saveData();
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Compares counts only: a row with 3 fish and 3 recorded ids is complete.
    /// </summary>
    public bool isCompleted(eQuestSlot eSlot)
    {
        if (m_quests.TryGetValue(eSlot, out Quest quest))
        {
            QuestRow questRow = NonMonoSingleton<GameTableManager>.instance.getRow<QuestRow>(eTable.Quest, quest.tableId);
            if (questRow.fishIdsCount <= quest.completeFishIds.Count)
            {
                return true;
            }
        }

        return false;
    }

    public bool containFishId(eQuestSlot eSlot, int fishId)
    {
        if (m_quests.TryGetValue(eSlot, out Quest quest))
        {
            return quest.completeFishIds.Contains(fishId);
        }

        return false;
    }
    
    /// <summary>
    /// A null snapshot means no saved quests, so every slot is reset and the result is saved
    /// immediately. Otherwise each saved entry overwrites its slot's row id and caught list, and
    /// slots missing from the snapshot keep what they held.
    /// </summary>
    public override void setData(SerializeData serialData)
    {
        if (!isInitialized)
        {
            return;
        }
        
        if (null == serialData)
        {
            resetData();
            saveData();
            return;
        }

        UserQuestData.Data data = serialData as UserQuestData.Data;
        for(int i = 0; i < data.quests.Count; ++i)
        {
            var userData = data.quests[i];
            if (m_quests.TryGetValue(userData.questSlot, out Quest quest))
            {
                quest.tableId = userData.tableId;
                
                quest.completeFishIds.Clear();
                for(int j = 0; j < userData.completeFishIds.Count; ++j)
                {
                    quest.completeFishIds.Add(userData.completeFishIds[j]);
                }
            }
        }
    }

    /// <summary>
    /// NONE always gets row 1; every other slot draws a random row for that slot from the acquired
    /// maps.
    /// </summary>
    private void resetData()
    {
        QuestTable questTable = NonMonoSingleton<GameTableManager>.instance.getTable<QuestTable>(eTable.Quest);
        foreach (var data in m_quests)
        {
            Quest quest = data.Value;

            if (eQuestSlot.NONE == data.Key)
            {
                quest.tableId = 1;
            }
            else
            {
                QuestRow questRow = questTable.getRandRowBySlotIdx(data.Key, NonMonoSingleton<User>.instance.userMap.getAcquired());
                quest.tableId = questRow.id;
            }

            quest.completeFishIds.Clear();
        }
    }
    
    /// <summary>
    /// Caught lists are copied element by element, so the snapshot does not share them with the
    /// live quests.
    /// </summary>
    public override void saveData()
    {
        if (!isInitialized)
        {
            return;
        }

        UserQuestData.Data data = new UserQuestData.Data();
        foreach (var pair in m_quests)
        {
            UserQuestData.QuestData questData = new UserQuestData.QuestData();
            questData.questSlot = pair.Key;
            questData.tableId = pair.Value.tableId;
            for(int i = 0; i < pair.Value.completeFishIds.Count; ++i)
            {
                questData.completeFishIds.Add(pair.Value.completeFishIds[i]);
            }

            data.quests.Add(questData);
        }
       
        UserDataSerializer userDataSerializer = new UserDataSerializer();
        userDataSerializer.setData<UserQuestData, UserQuestData.Data>(eUserDataKey.Quest, data);
    }

    public class Quest
    {
        public int tableId;
        public List<int> completeFishIds = new List<int>();
    }
}
