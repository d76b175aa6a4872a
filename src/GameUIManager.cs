using NLib;
using UnityEngine.UI;
using UnityEngine;
using System;
using System.IO;


#if USE_FIREBASE_ANALYTICS
using Firebase.Analytics;
#endif

public class GameUIManager : UIManager<GameUIManager>
{
    public bool isOpenedByPath (string path)
    {
        string windowName = Path.GetFileName (path);

        if (null != getWindow<UIWindow> (windowName))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public T getWindowByPath<T> (string path) where T : UIWindow
    {
        string windowName = Path.GetFileName (path);

        return getWindow<T> (windowName);
    }

    private T tryOpenWindow<T> (string resPath, UIGameWindowCreateData createData) where T : UIWindow
    {
        if (false == isOpenedByPath (resPath))
        {
            if (null == createData.prevWindow)
            {
                createData.prevWindow = getLastWindow<UIGameWindow> ();
            }

            return openWindow<T> (resPath, createData);
        }

        return null;
    }

    public void openMessageWindow (UIMessageWindowCreateData createData)
    {
        tryOpenWindow<UIMessageWindow> ("UI/Window/UIMessageWindow/UIMessageWindow", createData);
    }

    public void openImageMessageWindow (UIImageMessageWindowCreateData createData)
    {
        tryOpenWindow<UIImageMessageWindow> ("UI/Window/UIImageMessageWindow/UIImageMessageWindow", createData);
    }

    public void openFailedWindow (UIGameWindowCreateData createData)
    {
        tryOpenWindow<UIFailedWindow> ("UI/Window/UIFailedWindow/UIFailedWindow", createData);
    }

    public void openSuccessWindow (UISuccessWindowCreateData createData)
    {
        createData.useBlockTouchToClose = false;
        createData.useBlockEscapeKey = true;

        tryOpenWindow<UISuccessWindow> ("UI/Window/UISuccessWindow/UISuccessWindow", createData);
    }

    public void openChestOpenWindow (UIChestOpenWindowCreateData createData)
    {
        createData.useBlockEscapeKey = true;
        createData.useFade = false;
        createData.useBlockTouchToClose = false;
        createData.isAlwaysOnMemory = true;

        tryOpenWindow<UIChestOpenWindow> ("UI/Window/UIChestOpenWindow/UIChestOpenWindow", createData);
    }

    public void openChestInfoWindow (UIChestInfoWindowCreateData createData)
    {
        createData.useBlur = true;
        createData.isAlwaysOnMemory = true;

        tryOpenWindow<UIChestInfoWindow> ("UI/Window/UIChestInfoWindow/UIChestInfoWindow", createData);
    }

    public void openBoxMenuWindow (UIBoxMenuWindowCreateData createData)
    {
        createData.useBlur = true;
        createData.isMainWindow = true;
        createData.isAlwaysOnMemory = true;

        tryOpenWindow<UIBoxMenuWindow> ("UI/Window/UIBoxMenuWindow/UIBoxMenuWindow", createData);
    }

    public void openBookWindow (UIBookWindowCreateData createData)
    {
        createData.useBlur = true;
        createData.isMainWindow = true;
        createData.isAlwaysOnMemory = true;

        tryOpenWindow<UIBookWindow> ("UI/Window/UIBookWindow/UIBookWindow", createData);
    }

    public void openOptionWindow (UIOptionWindowCreateData createData)
    {
        createData.useBlur = true;
        createData.isMainWindow = true;

        tryOpenWindow<UIOptionWindow> ("UI/Window/UIOptionWindow/UIOptionWindow", createData);
    }

    public void openFishInfoWindow (UIFishInfoWindowCreateData createData)
    {
        createData.lastWindowDeactive = false;

        tryOpenWindow<UIFishInfoWindow> ("UI/Window/UIFishInfoWindow/UIFishInfoWindow", createData);
    }

    public void openSendAquariumWindow (UISendAquariumWindowCreateData createData)
    {
        createData.lastWindowDeactive = false;

        tryOpenWindow<UISendAquariumWindow> ("UI/Window/UISendAquariumWindow/UISendAquariumWindow", createData);
    }

    public void openCarryWindow (UIGameWindowCreateData createData)
    {
        createData.useBlur = true;
        createData.isMainWindow = true;

        tryOpenWindow<UICarryWindow> ("UI/Window/UICarryWindow/UICarryWindow", createData);
    }

    public void openShopWindow (UIGameWindowCreateData createData)
    {
        createData.useBlur = true;
        createData.isMainWindow = true;
        createData.isAlwaysOnMemory = true;

        tryOpenWindow<UIShopWindow> ("UI/Window/UIShopWindow/UIShopWindow", createData);
    }

    public void openMapWindow (UIGameWindowCreateData createData)
    {
        createData.useBlur = true;
        createData.isMainWindow = true;

        tryOpenWindow<UIMapWindow> ("UI/Window/UIMapWindow/UIMapWindow", createData);
    }

    public UIPauseWindow openPauseWindow (UIGameWindowCreateData createData)
    {
        createData.useBlockTouchToClose = false;
        createData.useFade = false;
        createData.useBlockEscapeKey = true;

        return tryOpenWindow<UIPauseWindow> ("UI/Window/UIPauseWindow/UIPauseWindow", createData);
    }

    public void openToastWindow (string desc, Action closeCallback = null, float closeDelay = 1.0f)
    {
        UIToastWindowCreateData createData = new UIToastWindowCreateData();

        createData.desc = desc;
        createData.lastWindowDeactive = false;
        createData.closeDelay = closeDelay;
        createData.closeCallback = closeCallback;

        tryOpenWindow<UIToastWindow> ("UI/Window/UIToastWindow/UIToastWindow", createData);
    }

    public void openImageToastWindow (string desc, string spriteName, Action closeCallback = null, float closeDelay = 1.0f)
    {
        UIImageToastWindowCreateData createData = new UIImageToastWindowCreateData();

        createData.desc = desc;
        createData.spriteName = spriteName;
        createData.lastWindowDeactive = false;
        createData.closeDelay = closeDelay;
        createData.closeCallback = closeCallback;

        tryOpenWindow<UIImageToastWindow> ("UI/Window/UIImageToastWindow/UIImageToastWindow", createData);
    }

    public void openGoldToastWindow (string desc, long gold, Action closeCallback = null, float closeDelay = 1.0f)
    {
        UIGoldToastWindowCreateData createData = new UIGoldToastWindowCreateData();

        createData.desc = desc;
        createData.gold = gold;
        createData.lastWindowDeactive = false;
        createData.closeDelay = closeDelay;
        createData.closeCallback = closeCallback;

        tryOpenWindow<UIGoldToastWindow> ("UI/Window/UIGoldToastWindow/UIGoldToastWindow", createData);
    }

    public void openPackageToastWindow (int rewardPackageId, Action closeCallback = null, float closeDelay = 1.0f)
    {
        UIPackageToastWindowCreateData createData = new UIPackageToastWindowCreateData();

        createData.rewardPackageId = rewardPackageId;
        createData.lastWindowDeactive = false;
        createData.closeDelay = closeDelay;
        createData.closeCallback = closeCallback;

        tryOpenWindow<UIPackageToastWindow> ("UI/Window/UIPackageToastWindow/UIPackageToastWindow", createData);
    }

    public void openSellWindow (UISellWindowCreateData createData)
    {
        createData.lastWindowDeactive = false;

        tryOpenWindow<UISellWindow> ("UI/Window/UISellWindow/UISellWindow", createData);
    }

    public void openBuyWindow (UIBuyWindowCreateData createData)
    {
        createData.lastWindowDeactive = false;

        tryOpenWindow<UIBuyWindow> ("UI/Window/UIBuyWindow/UIBuyWindow", createData);
    }

    public void openReviewWindow (UIGameWindowCreateData createData)
    {
        tryOpenWindow<UIReviewWindow> ("UI/Window/UIReviewWindow/UIReviewWindow", createData);
    }

    public void openUpdateMessageWindow (UIMessageWindowCreateData createData)
    {
        UIMessageWindow updateMessageWindow = tryOpenWindow<UIMessageWindow> ("UI/Window/UIUpdateMessageWindow/UIUpdateMessageWindow", createData);
        if (null == updateMessageWindow)
        {
            return;
        }

        GameObject uiLoadingObject = GameObject.FindWithTag ("LoadingCanvas");
        updateMessageWindow.transform.parent = uiLoadingObject.transform;

        RectTransform updateMessageWindowRectTransform = updateMessageWindow.GetComponent<RectTransform> ();
        updateMessageWindowRectTransform.sizeDelta = Vector2.zero;
        updateMessageWindowRectTransform.anchoredPosition = Vector2.zero;
        updateMessageWindowRectTransform.localScale = Vector3.one;
    }

    public void openDailyReserveWindow (UIDailyReserveWindow.eReserveType type)
    {
        UIDailyReserveWindowCreateData createData = new UIDailyReserveWindowCreateData ();

        createData.useBlockTouchToClose = false;
        createData.lastWindowDeactive = false;
        createData.useBlur = true;
        createData.useBlockEscapeKey = true;


        createData.reserveType = type;

        tryOpenWindow<UIDailyReserveWindow> ("UI/Window/UIDailyReserveWindow/UIDailyReserveWindow", createData);
    }

    public void openNotEnoughGoldWindow (long notEoughGold)
    {
        UINotEnoughGoldWindowCreateData createData = new UINotEnoughGoldWindowCreateData ();

        createData.useBlur = false;
        createData.lastWindowDeactive = false;

        createData.notEnoughGold = notEoughGold;

        tryOpenWindow<UINotEnoughGoldWindow> ("UI/Window/UINotEnoughGoldWindow/UINotEnoughGoldWindow", createData);

        VibrationManager.triggerWarning ();
    }

    public void openUpgradeWindow (UIGameWindowCreateData createData)
    {
        createData.useBlur = false;
        createData.lastWindowDeactive = false;

        tryOpenWindow<UIUpgradeWindow> ("UI/Window/UIUpgradeWindow/UIUpgradeWindow", createData);
    }

    public void openBaitTipWindow (UIBaitTipWindowCreateData createData)
    {
        createData.useBlur = false;
        createData.lastWindowDeactive = false;

        tryOpenWindow<UIBaitTipWindow> ("UI/Window/UIBaitTipWindow/UIBaitTipWindow", createData);
    }

    public void openObserveMapWindow (Action closeCallback)
    {
        UIGameWindowCreateData createData = new UIGameWindowCreateData ();

        createData.lastWindowDeactive = false;
        createData.useBlur = false;
        createData.useFade = false;
        createData.useBlockEscapeKey = true;
        createData.useBlockTouchToClose = false;

        createData.closeCallback = closeCallback;

        tryOpenWindow<UIObserveMapWindow> ("UI/Window/UIObserveMapWindow/UIObserveMapWindow", createData);
    }

    public void openAquariumTipWindow (UIGameWindowCreateData createData)
    {
        createData.useBlur = true;
        createData.lastWindowDeactive = false;

        tryOpenWindow<UIAquariumTipWindow> ("UI/Window/UIAquariumTipWindow/UIAquariumTipWindow", createData);
    }

    public void openMoreGameWindow (UIGameWindowCreateData createData)
    {
        createData.lastWindowDeactive = false;
        createData.useBlockTouchToClose = false;

        tryOpenWindow<UIMoreGameWindow> ("UI/Window/UIMoreGameWindow/UIMoreGameWindow", createData);
    }

    public void openObserveSummonWindow (int summonTableId)
    {
        UIObserveSummonWindowCreateData createData = new UIObserveSummonWindowCreateData ();

        createData.useBlockEscapeKey = true;
        createData.useBlockTouchToClose = false;
        createData.useFade = false;
        createData.lastWindowDeactive = false;

        createData.summonTableId = summonTableId;

        tryOpenWindow<UIObserveSummonWindow> ("UI/Window/UIObserveSummonWindow/UIObserveSummonWindow", createData);
    }

    public void openContinuousLoginBaitWindow (UIGameWindowCreateData createData) 
    {
        createData.useBlur = false;
        createData.useBlockTouchToClose = false;
        createData.lastWindowDeactive = false;

        tryOpenWindow<UIContinuousLoginBaitWindow> ("UI/Window/UIContinuousLoginBaitWindow/UIContinuousLoginBaitWindow", createData);
    }
}
