/*
 * Play scene list of chest notifications, built on a layout group. initialize adds one item per
 * chest the user holds, taking the prefab index from that chest's table row. removeItem drops the
 * item that matches a chest uid. interactable switches input on every item and dims the whole
 * group to 0.3 alpha when disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;
using Console = NLib.Console;

/// <summary>
/// 플레이씬 상자 알림
/// </summary>
public class UIPlayChestNotificator : UILayoutGroup
{
    #region Fields
    [SerializeField]
    private CanvasGroup         m_canvasGroup;
    #endregion
    
    #region MonoBehaviour
    private void Awake()
    {
        Console.assert(m_canvasGroup != null);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void initialize(UILayoutGroupCreateData createData)
    {
        base.initialize(createData);

        // Items are added in the order the user's chest collection enumerates them. Each item
        // carries its uid and table id so it can be found later.
        foreach ( KeyValuePair<int, UserChest.Chest> iter in NonMonoSingleton<User>.instance.userChest.getEnumerator() )
        {
            ChestRow row = NonMonoSingleton<GameTableManager>.instance.getRow<ChestRow>((int)GameTableManager.eType.Chest, iter.Value.tableId);
            
            UIPlayChestNotificatorItemCreateData itemCreateData = new UIPlayChestNotificatorItemCreateData();
            itemCreateData.uid = iter.Value.uid;
            itemCreateData.tableId = iter.Value.tableId;
            itemCreateData.itemPrefabIndex = row.notificatorPrefabIndex;
            addItem<UIPlayChestNotificatorItem>(itemCreateData);
        }
    }
    #endregion

    #region Main
    /// <summary>
    /// 상자 제거
    /// </summary>
    public void removeItem(int uid)
    {
        foreach ( UILayoutGroupItem item in getEnumerator() )
        {
            // Assumes every item in the group is a UIPlayChestNotificatorItem, since the as-cast
            // gives null for any other type.
            UIPlayChestNotificatorItem chestItem = item as UIPlayChestNotificatorItem;

            // Only the first item with a matching uid is removed. An unknown uid leaves the list
            // unchanged.
            if ( chestItem.uid == uid )
            {
                removeItem(chestItem);
                break;
            }
        }
    }

    /// <summary>
    /// 플레이씬 상자 Interactable
    /// </summary>
    /// <param name="active"></param>
    /// <param name="isFade"></param>
    /// <param name="fadeTime"></param>
    public void interactable(bool active, bool isFade, float fadeTime = 0.2f)
    {
        foreach ( UILayoutGroupItem item in getEnumerator() )
        {
            UIPlayChestNotificatorItem chestItem = item as UIPlayChestNotificatorItem;

            chestItem.interactable = active;
        }

        // Alpha moves between 0.3 and 1, so a disabled group stays faintly visible. Without
        // fading, the alpha is set at once.
        if ( active == true && isFade == true )
        {
            TweenHelper.fadeCanvasGroup(m_canvasGroup, 0.3f, 1.0f, fadeTime);
        }
        else if ( active == false && isFade == true )
        {
            TweenHelper.fadeCanvasGroup(m_canvasGroup, 1.0f, 0.3f, fadeTime);
        }
        else
        {
            m_canvasGroup.alpha = active == true ? 1.0f : 0.3f;
        }
    }
    #endregion
}
/// <summary>
/// 플레이씬 알림 아이템
/// </summary>
public class UIPlayChestNotificatorItemCreateData : UILayoutGroupItemCreateData
{
    public int                      uid;                            // 보관함 uid
    public int                      tableId;                        // 테이블 Id
}
