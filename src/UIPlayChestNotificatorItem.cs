/*
 * One chest entry in a layout group. initialize copies the chest's uid and table id from the
 * create data, and refresh picks the closed or open icon from the user's chest state; an opened
 * chest with a gold reward shows the reward's sprite. Clicking an unopened chest opens the
 * chest-open window, and closing that window marks the chest opened, opens the info window and
 * refreshes; an opened chest goes straight to the info window. runGainEvent plays a fly-in effect
 * from a position to the closed icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NLib;
using UnityEngine.UI;

public class UIPlayChestNotificatorItem : UILayoutGroupItem
{
    [SerializeField]
    private Image                   m_closeIcon;
    [SerializeField]
    private Image                   m_openIcon;
    [SerializeField]
    private CanvasGroup             m_canvsGroup;
    [SerializeField]
    private Button                  m_button;
    [SerializeField]
    private GameObject              m_objParticle;
    
    private int                     m_uid;
    private int                     m_tableId;

    #region Property
    public  int                     uid                         { get { return m_uid; } }
    public  int                     tableId                     { get { return m_tableId; } }
    /// <summary>
    /// Setting interactable also shows the particle object only while the button can be clicked.
    /// </summary>
    public  bool                    interactable                { get { return m_button.interactable; }
                                                                  set { m_button.interactable = value;
                                                                        m_objParticle.SetActive(m_button.interactable);
                                                                  }
    }

    #endregion // Property

    #region MonoBehaviour
    private void Awake()
    {
        Console.assert(m_closeIcon != null);
        Console.assert(m_openIcon != null);
        Console.assert(m_canvsGroup != null);
        Console.assert(m_button != null);
        Console.assert(m_objParticle != null);
    }
    #endregion // MonoBehaviour

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
 	    base.initialize(createData);

        // The create data must be a UIPlayChestNotificatorItemCreateData: any other type gives
        // null here and the next line throws.
        UIPlayChestNotificatorItemCreateData uidata = createData as UIPlayChestNotificatorItemCreateData;
        m_uid = uidata.uid;
        m_tableId = uidata.tableId;

        refresh();
    }

    public override void refresh()
    {
        if (NonMonoSingleton<User>.instance.userChest.isOpened(m_uid))
        {
            m_openIcon.gameObject.SetActive(true);
            m_closeIcon.gameObject.SetActive(false);

            // The open icon's sprite follows the reward of the chest's table row. For any other
            // reward type the icon keeps whatever sprite it already had.
            var chestRow = NonMonoSingleton<GameTableManager>.instance.getRow<ChestRow>((uint)eTable.Chest, m_tableId);
            var rewardRow = NonMonoSingleton<GameTableManager>.instance.getRow<RewardRow>((uint)eTable.Reward, chestRow.rewardId);
            if (rewardRow.rewardType == eRewardType.Gold)
            {
                m_openIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite(rewardRow.spriteName);
            }
            else if (rewardRow.rewardType == eRewardType.OptionItem)
            {
            }
        }
        else
        {
            m_openIcon.gameObject.SetActive(false);
            m_closeIcon.gameObject.SetActive(true);
        }

    }

    public void runGainEvent(Vector3 pos)
    {
        // An inactive object cannot start a coroutine, so the event is dropped while the item is
        // hidden.
        if (this.gameObject.activeSelf == false)
            return;

        StartCoroutine(coGainEffect(pos));
    }

    private IEnumerator coGainEffect(Vector3 pos)
    {
        // The item stays invisible until the flying chest effect lands on it, then the callback
        // restores alpha, and the particles where the chest can be clicked.
        m_canvsGroup.alpha = 0;
        m_objParticle.SetActive(false);

        yield return null;

        // The effect is created one frame after hiding the item, and the closed icon's world
        // position read at that point is its target.
        UIChestGainEvent.create(pos, m_closeIcon.transform.position, this.tableId, 1, () =>
        {
            m_canvsGroup.alpha = 1;
            m_objParticle.SetActive(m_button.interactable);
        });
    }

    public override void onClick()
    {
        // Both branches end on the info window with the same uid and table id; the close callback
        // below captures this data.
        var createData = new UIChestInfoWindowCreateData();
        createData.uid = m_uid;
        createData.tableId = m_tableId;

        if (NonMonoSingleton<User>.instance.userChest.isOpened(m_uid) == false)
        {
            var data = new UIChestOpenWindowCreateData();
            // The table id is cast directly to eChest, so chest table ids and eChest values must
            // line up.
            data.chestType = (eChest)m_tableId;
            data.closeCallback = new System.Action(() =>
                                                    {
                                                        NonMonoSingleton<User>.instance.userChest.setOpened(m_uid, true);
                                                        
                                                        MonoSingleton<GameUIManager>.instance.openChestInfoWindow(createData);

                                                        refresh();
                                                    });
            MonoSingleton<GameUIManager>.instance.openChestOpenWindow(data);
        }
        else
        {
            MonoSingleton<GameUIManager>.instance.openChestInfoWindow(createData);
        }
    }
}
