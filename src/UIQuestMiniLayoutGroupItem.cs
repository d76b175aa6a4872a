/*
 * Builds one quest row of the mini quest panel. The creating group passes a quest slot, which the
 * item stores and forwards to its embedded fish group in Quest mode. Each initialize or refresh
 * rebuilds the display from the user's quest data for that slot, switching between an in-progress
 * mark and a complete mark and showing the quest name, trimmed when long. A click opens the book
 * window on its first tab, but only while the play scene is current and fishing is idle.
 */
using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UIQuestMiniLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    // ================================================================
    // public variable
    // ================================================================
    public eQuestSlot _eQuestSlot;
}

public class UIQuestMiniLayoutGroupItem : UILayoutGroupItem
{
    // ================================================================
    // member variable
    // ================================================================
    [SerializeField]
    private Text m_textQuestName;
    [SerializeField]
    private UIFishLayoutGroup m_uiFishLayoutGroup;
    [SerializeField]
    GameObject m_objQuestMark;
    [SerializeField]
    GameObject m_objQuestCompleteMark;
    eQuestSlot m_eQuestSlot;

    // ================================================================
    // system method
    // ================================================================
    void Awake()
    {
        Console.assert(m_textQuestName != null);
        Console.assert(m_uiFishLayoutGroup != null);
        Console.assert(m_objQuestMark != null);
        Console.assert(m_objQuestCompleteMark != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        // The cast yields null for any other create-data type, so the next line needs a
        // UIQuestMiniLayoutGroupItemCreateData.
        var castedCreateData = createData as UIQuestMiniLayoutGroupItemCreateData;
        m_eQuestSlot = castedCreateData._eQuestSlot;

        var fishLayoutCreateData = new UIFishLayoutGroupCreateData();
        fishLayoutCreateData.type = UIFishLayoutGroup.eType.Quest;
        fishLayoutCreateData._eQuestSlot = castedCreateData._eQuestSlot;
        m_uiFishLayoutGroup.initialize(fishLayoutCreateData);

        refreshByData(m_eQuestSlot);
    }

    public override void refresh()
    {
        base.refresh();
        refreshByData(m_eQuestSlot);
        m_uiFishLayoutGroup.refresh();
    }

    private void refreshByData(eQuestSlot eSlot)
    {
        // Exactly one of the two marks is active after this branch.
        if (User.instance.userQuest.isCompleted(eSlot))
        {
            m_objQuestMark.SetActive(false);
            m_objQuestCompleteMark.SetActive(true);
        }
        else
        {
            m_objQuestMark.SetActive(true);
            m_objQuestCompleteMark.SetActive(false);
        }

        int questId = User.instance.userQuest.getQuestId(eSlot);
        var questRow = GameTableManager.instance.getRow<QuestRow>((int)eTable.Quest, questId);

        
        string questName = StringHelper.get(questRow.nameId);
        // Names of up to 22 characters show unchanged. Longer names keep their first 21 characters
        // plus an ellipsis, so a 30-character name becomes 24 characters.
        if (22 < questName.Length)
        {
            m_textQuestName.setText(string.Format("{0}{1}", questName.Substring(0, 21), "..."));
        }
        else
        {
            m_textQuestName.setText(questName);
        }
    }

    public override void onClick()
    {
        PlayScene playScene = null;
        // The fishing-state check runs only when the play scene lookup succeeds, so playScene is
        // assigned before use. Any other scene or fishing state makes the click do nothing.
        if (GameSceneManager.instance.tryGetCurrentScene<PlayScene>(eScene.Play, out playScene) &&
            playScene.fishingMgr.getCurStateCase() == FishingStateMachine.eCase.Idle)
        {
            var createData = new UIBookWindowCreateData();
            createData.tabId = 0;
            GameUIManager.instance.openBookWindow(createData);
        }
    }
}
