/*
 * Holds quests by table id and slot, with fish ids recorded toward each; the restore merge leaves
 * this record out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserQuestData : DataSerializerData
{
    [Serializable]
    public class Data : NLib.SerializeData
    {
        public List<QuestData> quests = new List<QuestData>();
    }

    public class QuestData
    {
        public int tableId;
        public eQuestSlot questSlot;
        public List<int> completeFishIds = new List<int>();            // 처치 목표  // ::예외:: 이벤트 퀘스트는 보스 처치시간
    }
}
