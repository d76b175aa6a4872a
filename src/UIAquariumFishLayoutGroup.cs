/*
 * Shows the slots of the player's current aquarium as layout items, each with a fish icon, size
 * stars and a gauge that drains as the slot's scheduled work advances. UIAquariumFishLayoutGroup
 * builds one item per slot from the user's aquarium data and hides slots not yet acquired. Every
 * refresh of the group discards and rebuilds all items. Clicking an item opens a sell window. Its
 * confirm callback pays out gold, removes the fish from the scene and the user data, animates the
 * item out and has the parent group rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;

/// <summary>
/// Filled by UIAquariumFishLayoutGroup from one slot enumerator entry: the entry's key goes in
/// slotId and its value in aquariumSlot.
/// </summary>
public class UIAquariumFishLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    public int aquariumId;
    public int slotId;
    public UserAquarium.Slot aquariumSlot;
}

public class UIAquariumFishLayoutGroupItem : UILayoutGroupItem
{
    [SerializeField] private Image m_fishIcon;
    [SerializeField] private Image m_imgGaugeBg;
    [SerializeField] private Image m_imgGauge;
    [SerializeField] private RectTransform m_rectPanel;
    [SerializeField]
    private List<Image> m_imgStars = new List<Image> ();

    private int m_aquariumId;
    private int m_slotId;
    private UserAquarium.Slot m_aquariumSlot;

    /// <summary>
    /// Set by refresh from the slot's uid, and set to null by coUpdate once the gauge empties.
    /// </summary>
    private ScheduleWork m_scheduleWork;

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize (createData);

        NLib.Console.assert (null != m_fishIcon);
        NLib.Console.assert (null != m_imgGaugeBg);
        NLib.Console.assert (null != m_imgGauge);
        NLib.Console.assert (null != m_rectPanel);

        // The as cast yields null for any other create data type, and refreshByData would then
        // throw on its first field read.
        UIAquariumFishLayoutGroupItemCreateData aquariumItemCreateData = createData as UIAquariumFishLayoutGroupItemCreateData;

        refreshByData (aquariumItemCreateData);

        StartCoroutine (coUpdate ());
    }

    System.Collections.IEnumerator coUpdate()
    {
        // Runs only while refresh has found unfinished work; with none at start the loop is
        // skipped and refresh runs once more.
        while (null != m_scheduleWork && false == m_scheduleWork.IsEnd)
        {
            // The gauge shows what remains: an Evaluate of 0.25 gives a fill of 0.75.
            m_imgGauge.fillAmount = 1.0f - m_scheduleWork.Evaluate;

            // Clearing the work ends the loop at the next check, and the clamp keeps a negative
            // fill from showing.
            if (0 >= m_imgGauge.fillAmount)
            {
                m_scheduleWork = null;

                m_imgGauge.fillAmount = 0;
            }

            yield return null;
        }

        // Looking the work up again after it ends dims the panel to 0.35 alpha.
        refresh ();
    }

    public override void onClick()
    {
        base.onClick ();

        // A sold item has its slot cleared, and an empty slot has fishId 0 or less, so neither
        // opens the sell window.
        if (null == m_aquariumSlot)
        {
            return;
        }

        if (0 >= m_aquariumSlot.fishId)
        {
            return;
        }

        UISellWindowCreateData createData = new UISellWindowCreateData ();

        createData.tableId = m_aquariumSlot.fishId;
        // The callback reads m_aquariumSlot for the uid and fishId before it is nulled below;
        // clearing it earlier would throw.
        createData.yesCallback = () => {
            AquariumScene aquariumScene;

            if (GameSceneManager.instance.tryGetCurrentScene<AquariumScene> (eScene.Aquarium, out aquariumScene))
            {
                aquariumScene.mapMgr.removeAquariumFish (m_aquariumSlot.uid);
            }

            CrewRow equipRow = GameTableManager.instance.getRow<CrewRow>(eTable.Crew, User.instance.userCrew.equipId);

            int sellPrice = GameTableManager.instance.getRow<FishRow> (eTable.Fish, m_aquariumSlot.fishId).price;
            // Adds the equipped crew's bonus, then truncates: a price of 90 with a rate of 0.25
            // gives 90 + 22.5 = 112.5, stored as 112.
            sellPrice = (int)(sellPrice + sellPrice * equipRow.goldBonusRate);

            User.instance.userCurrency.increaseGold (sellPrice);

            User.instance.userAquarium.removeFish (m_aquariumId, m_slotId);

            m_slotId = 0;
            m_aquariumSlot = null;

            // Stops a second click from starting another sale while the item fades out.
            GetComponent<Button> ().interactable = false;

            TweenHelper.fadeCanvasGroup (m_rectPanel.gameObject, 1.0f, 0.0f, 0.25f);
            // SetUpdate(true) runs the tween on unscaled time, so it still finishes when the time
            // scale is zero; the item rises 40 units over 0.25 seconds.
            m_rectPanel.DOAnchorPosY (m_rectPanel.anchoredPosition.y + 40.0f, 0.25f).SetUpdate (true).SetEase (Ease.Linear).OnComplete (() => {

                // Removal waits for the tween's end so the item stays visible for the whole
                // animation.
                m_parent.removeItem (this);
                m_parent.refresh ();
            });
        };

        MonoSingleton<GameUIManager>.instance.openSellWindow (createData);
    }

    public override void refresh()
    {
        // A sold item's cleared slot reads as uid 0, which no work has.
        m_scheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork (eScheduleWorkGroup.AQUARIUM, null != m_aquariumSlot ? m_aquariumSlot.uid : 0);

        // Missing and finished work look alike: an empty gauge and 0.35 alpha. Only running work
        // gets full alpha, and coUpdate drives its fill.
        if (null == m_scheduleWork)
        {
            m_imgGauge.fillAmount = 0.0f;

            m_rectPanel.GetComponent<CanvasGroup> ().alpha = 0.35f;
        }

        else
        {
            if (true == m_scheduleWork.IsEnd)
            {
                m_imgGauge.fillAmount = 0.0f;

                m_rectPanel.GetComponent<CanvasGroup> ().alpha = 0.35f;
            }

            else
            {
                m_rectPanel.GetComponent<CanvasGroup> ().alpha = 1.0f;
            }
        }

        // With a null slot, the icon, gauge background and stars keep whatever state they last
        // had.
        if (null != m_aquariumSlot)
        {
            if (0 < m_aquariumSlot.fishId)
            {
                FishRow row = GameTableManager.instance.getRow<FishRow> (eTable.Fish, m_aquariumSlot.fishId);

                m_fishIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite (row.spriteName);
                m_fishIcon.gameObject.SetActive (true);
                m_imgGaugeBg.gameObject.SetActive (true);

                for (int i = 0; i < m_imgStars.Count; ++i)
                {
                    // Lights the first (int)eSizeType stars: a value of 2 turns on stars 0 and 1
                    // and hides the rest.
                    if (i < (int)row.eSizeType)
                    {
                        m_imgStars[i].gameObject.SetActive (true);
                    }
                    else
                    {
                        m_imgStars[i].gameObject.SetActive (false);
                    }
                }
            }

            else
            {
                m_fishIcon.sprite = null;
                m_fishIcon.gameObject.SetActive (false);
                m_imgGaugeBg.gameObject.SetActive (false);

                for (int i = 0; i < m_imgStars.Count; ++i)
                {
                    m_imgStars[i].gameObject.SetActive (false);
                }
            }
        }
    }

    public void refreshByData(UIAquariumFishLayoutGroupItemCreateData createData)
    {
        m_aquariumId = createData.aquariumId;
        m_slotId = createData.slotId;
        m_aquariumSlot = createData.aquariumSlot;

        refresh ();
    }
}

public class UIAquariumFishLayoutGroup : UILayoutGroup
{
    /// <summary>
    /// Builds one item per slot of the current aquarium and hides items whose slot is not acquired;
    /// a null item from addItem is skipped.
    /// </summary>
    public override void initialize(UILayoutGroupCreateData createData)
    {
        var enumerator = User.instance.userAquarium.getSlotEnumerator (User.instance.userInfo.curAquariumId);

        while (enumerator.MoveNext())
        {
            UIAquariumFishLayoutGroupItemCreateData itemCreateData = new UIAquariumFishLayoutGroupItemCreateData ();

            itemCreateData.aquariumId = User.instance.userInfo.curAquariumId;
            itemCreateData.slotId = enumerator.Current.Key;
            itemCreateData.aquariumSlot = enumerator.Current.Value;

            UIAquariumFishLayoutGroupItem item = addItem<UIAquariumFishLayoutGroupItem> (itemCreateData);

            if (false == enumerator.Current.Value.isAquired)
            {
                if (null != item)
                {
                    item.gameObject.SetActive (false);
                }
            }
            else
            {
                if (null != item)
                {
                    item.gameObject.SetActive (true);
                }
            }
        }
    }

    public override void refresh()
    {
        base.refresh ();

        // All items are dropped and rebuilt from current user data, so a sold or newly acquired
        // slot shows without patching single items.
        removeAll ();

        var enumerator = User.instance.userAquarium.getSlotEnumerator (User.instance.userInfo.curAquariumId);

        while (enumerator.MoveNext())
        {
            UIAquariumFishLayoutGroupItemCreateData itemCreateData = new UIAquariumFishLayoutGroupItemCreateData ();

            itemCreateData.aquariumId = User.instance.userInfo.curAquariumId;
            itemCreateData.slotId = enumerator.Current.Key;
            itemCreateData.aquariumSlot = enumerator.Current.Value;

            UIAquariumFishLayoutGroupItem item = addItem<UIAquariumFishLayoutGroupItem> (itemCreateData);

            if (false == enumerator.Current.Value.isAquired)
            {
                if (null != item)
                {
                    item.gameObject.SetActive (false);
                }
            }
            else
            {
                if(null != item)
                {
                    item.gameObject.SetActive (true);
                }
            }
        }
    }
}
