/*
 * Defines one entry in a map list. The payload carries the MapRow, and initialize sets up an
 * embedded fish widget for the fish that opens the map. refresh chooses the panels to show from
 * three facts: the row's active flag, whether the user has acquired the map, and whether it is the
 * current map. Clicking an acquired map other than the current one asks for confirmation, adding a
 * summon-cancel notice when summon work is scheduled. A yes answer starts loading the map scene
 * and switches the play state.
 */
using NLib;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Console = NLib.Console;

public class UIMapLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    public MapRow mapRow;
}

public class UIMapLayoutGroupItem : UILayoutGroupItem
{
    [SerializeField] private Image m_imgMapIcon = null;
    [SerializeField] private GameObject m_objLockImage = null;
    [SerializeField] private Text m_textName = null;
    [SerializeField] private GameObject m_objNamePanel = null;
    [SerializeField] private GameObject m_objMovePanel = null;
    [SerializeField] private GameObject m_objCurPanel = null;
    [SerializeField] private GameObject m_objCommingSoonText = null;
    [SerializeField] private UIFishLayoutGroupItem m_uiFishLayoutGroupItem = null;
    [SerializeField] private GameObject m_objOpenConditionPanel = null;
    [SerializeField] private Text m_textOpenCondition = null;

    /// <summary>
    /// Set in initialize, and both refresh and onClick read it, so neither may run before
    /// initialize.
    /// </summary>
    private MapRow m_mapRow = null;

    private void Awake()
    {
        Console.assert(m_imgMapIcon != null);
        Console.assert(m_objLockImage != null);
        Console.assert(m_textName != null);
        Console.assert(m_objNamePanel != null);
        Console.assert(m_objMovePanel != null);
        Console.assert(m_objCurPanel != null);
        Console.assert(m_objCommingSoonText != null);
        Console.assert(m_uiFishLayoutGroupItem != null);
        Console.assert(m_objOpenConditionPanel != null);
        Console.assert(m_textOpenCondition != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        var myCreateData = createData as UIMapLayoutGroupItemCreateData;
        m_mapRow = myCreateData.mapRow;

        // fish
        var fishCreateData = new UIFishLayoutGroupItemCreateData();
        fishCreateData.itemType = UIFishLayoutGroupItem.ItemType.None;
        // The fish widget shows the fish named as this map's open condition, the same fish whose
        // name appears in the condition text.
        fishCreateData.tableId = m_mapRow.openConditionFishId;
        fishCreateData.forceActiveIcon = true;
        m_uiFishLayoutGroupItem.initialize(fishCreateData);


        refresh();
    }

    public override void refresh()
    {
        base.refresh();

        TextExtension.setText(m_textName, StringHelper.get(m_mapRow.mapNameId));
        m_imgMapIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite(m_mapRow.iconName);

        var fishRow = NonMonoSingleton<GameTableManager>.instance.getRow<FishRow>((int)eTable.Fish, m_mapRow.openConditionFishId);
        // Fills the fish name and the map name into the OpenMapCondition string.
        TextExtension.setText(m_textOpenCondition, StringHelper.get(eString.OpenMapCondition, StringHelper.get(fishRow.nameId), StringHelper.get(m_mapRow.mapNameId)));



        // There are four display states. An inactive map shows coming soon with the lock. An
        // active map that is not acquired shows the open condition. The acquired current map shows
        // the current panel, and any other acquired map shows the move panel. Every path sets all
        // six panels, so a reused row keeps nothing from the map it showed before.
        if (m_mapRow.active)
        {
            // 커밍숨표시
            m_objCommingSoonText.SetActive(false);
            m_objNamePanel.SetActive(true);

            // 해금되어있는지
            if(NonMonoSingleton<User>.instance.userMap.isAcquired(m_mapRow.id))
            {
                // 이동버튼
                m_objLockImage.SetActive(false);
                m_objOpenConditionPanel.SetActive(false);
                // The current map gets the current panel instead of the move button, which matches
                // onClick ignoring clicks on it.
                if(NonMonoSingleton<User>.instance.userMap.curMapId == m_mapRow.id)
                {
                    m_objCurPanel.SetActive(true);
                    m_objMovePanel.SetActive(false);
                }
                else
                {
                    m_objCurPanel.SetActive(false);
                    m_objMovePanel.SetActive(true);
                }
            }
            else
            {
                // 조건 오픈
                m_objLockImage.SetActive(false);
                m_objMovePanel.SetActive(false);
                m_objCurPanel.SetActive(false);
                m_objOpenConditionPanel.SetActive(true);
            }
        }
        else
        {
            // 커밍숨표시
            m_objCommingSoonText.SetActive(true);
            m_objLockImage.SetActive(true);
            m_objNamePanel.SetActive(false);
            m_objMovePanel.SetActive(false);
            m_objCurPanel.SetActive(false);
            m_objOpenConditionPanel.SetActive(false);
        }
    }

    public override void onClick()
    {
        // Clicks on an inactive map do nothing.
        if (m_mapRow.active)
        {
            // 현재 맵이라면 무시
            if (NonMonoSingleton<User>.instance.userMap.curMapId == m_mapRow.id)
            {
                return;
            }

            // 해금되어있는지 체크.
            if (false == NonMonoSingleton<User>.instance.userMap.isAcquired(m_mapRow.id))
            {
                return;
            }

            StringBuilder stringBuilder = new StringBuilder();
            // Pending summon work triggers the warning variant, and its yes handler removes the
            // summon before loading the map.
            if (0 < MonoSingleton<GameSchedulerManager>.instance.GetScheduleWorkCount(eScheduleWorkType.Summon))
            {
                stringBuilder.Append(StringHelper.get(eString.MsgSummonCancle));
                stringBuilder.AppendLine();
                stringBuilder.Append(StringHelper.get(eString.MsgAskMoveMap, StringHelper.get(m_mapRow.mapNameId)));

                MonoSingleton<GameMsgManager>.instance.addMsg(new MsgYesNoImageMessageWindow(eSprite.IconWarning, stringBuilder.ToString(), () =>
                {
                    NonMonoSingleton<User>.instance.userSummon.removeSummon();
                    loadMap();
                },null,null));
            }
            else
            {
                stringBuilder.Append(StringHelper.get(eString.MsgAskMoveMap, StringHelper.get(m_mapRow.mapNameId)));

                MonoSingleton<GameMsgManager>.instance.addMsg(new MsgYesNoMessageWindow(stringBuilder.ToString(), () =>
                {
                loadMap();
                }, null, null));
            }
        }
    }

    /// <summary>
    /// Passes the map id to the LoadMap scene only through LoadMapLoadSceneData. The container
    /// holds this single loading item and is started at once.
    /// </summary>
    private void loadMap()
    {
        var loadingContainer = new GameSceneLoadingContainer();
        var loadingItemData = new LoadMapLoadSceneData();
        loadingItemData.mapId = m_mapRow.id;
        var loadingItem = new GameLoadingItemLoadScene(eScene.LoadMap, loadingItemData);
        loadingContainer.add(loadingItem);
        loadingContainer.start();

        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgSetPlayState(PlayStateMachine.eCase.MoveScene));
    }
};
