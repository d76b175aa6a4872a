using NLib;
using UnityEngine;
using UnityEngine.UI;

public class UIQuestLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    public eQuestSlot _eQuestSlot;
}

/// <summary>
/// One quest in the book: name, caught count, its fish, and either a new-quest button while it runs
/// or the complete button once every fish is caught.
/// </summary>
public class UIQuestLayoutGroupItem : UILayoutGroupItem
{
    [SerializeField] private Text m_textName = null;
    [SerializeField] private Text m_textProgress = null;
    [SerializeField] private UIFishLayoutGroup m_uiFishLayoutGroup = null;
    [SerializeField] private GameObject m_objRefreshButton = null;
    [SerializeField] private GameObject m_objCompleteButton = null;

    private eQuestSlot m_eQuestSlot;

    private void Awake()
    {
        Console.assert(m_textName != null);
        Console.assert(m_textProgress != null);
        Console.assert(m_uiFishLayoutGroup != null);
        Console.assert(m_objRefreshButton != null);
        Console.assert(m_objCompleteButton != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        m_eQuestSlot = (createData as UIQuestLayoutGroupItemCreateData)._eQuestSlot;

        var fishCreateData = new UIFishLayoutGroupCreateData();
        fishCreateData.type = UIFishLayoutGroup.eType.Quest;
        fishCreateData._eQuestSlot = m_eQuestSlot;
        m_uiFishLayoutGroup.initialize(fishCreateData);

        refreshByData();
    }

    public override void refresh()
    {
        base.refresh();
        refreshByData();
        m_uiFishLayoutGroup.refresh();
    }

    private void refreshByData()
    {
        var userQuest = NonMonoSingleton<User>.instance.userQuest;
        var questRow = NonMonoSingleton<GameTableManager>.instance.getRow<QuestRow>((int)eTable.Quest, userQuest.getQuestId(m_eQuestSlot));

        m_textName.setText(StringHelper.get(questRow.nameId));
        // Caught over total, e.g. 1/3 with two fish remaining.
        m_textProgress.setText(string.Format("{0}/{1}", questRow.fishIdsCount - userQuest.getRemainCount(m_eQuestSlot), questRow.fishIdsCount));

        bool isCompleted = userQuest.isCompleted(m_eQuestSlot);
        m_objRefreshButton.SetActive(!isCompleted);
        m_objCompleteButton.SetActive(isCompleted);
    }

    /// <summary>
    /// Swaps the running quest for another one from the acquired maps.
    /// </summary>
    public void onRefresh()
    {
        NonMonoSingleton<User>.instance.userQuest.refreshQuest(m_eQuestSlot);
        refresh();
    }

    /// <summary>
    /// Completing credits the quest's fish to the other slots too, then the next quest is rolled;
    /// every row and the markers are refreshed.
    /// </summary>
    public void onComplete()
    {
        var userQuest = NonMonoSingleton<User>.instance.userQuest;
        userQuest.completeQuest(m_eQuestSlot);
        userQuest.refreshQuest(m_eQuestSlot);

        m_parent.refresh();

        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshBookMarker());
        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshCanAcquiresMarker());
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            m_uiFishLayoutGroup.Dispose();
            base.Dispose(disposing);
        }
    }
}
