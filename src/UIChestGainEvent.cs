/*
 * Builds a chest-gain fly effect from a world start point to a world destination on the UI canvas.
 * create makes two temporary RectTransforms under the canvas, placing the start through the main
 * camera's viewport and the destination through the canvas camera. It passes them to the base
 * create with speed 8 and the chest pool, then destroys both markers. createItemObject pops a
 * pooled chest icon, parents it to the play scene's gain-item holder and initializes it with the
 * chest id, returning null when pop gives nothing or the play scene is not current.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIChestGainEvent : NLib.ItemGainEvent
{
    public static void create(Vector3 startPos, Vector3 destPos, int itemType, int eventcount, Action doneCallback)
    {
        var startObject = new GameObject("rect", typeof(RectTransform));
        var destObject = new GameObject("rect", typeof(RectTransform));


        var canvas = GameUIManager.instance.getCanvas();
        var canvasRect = canvas.GetComponent<RectTransform>();
        var startRect = startObject.GetComponent<RectTransform>();
        var destRect = destObject.GetComponent<RectTransform>();

        startRect.SetParent(canvasRect);
        destRect.SetParent(canvasRect);

        startRect.anchoredPosition = NLib.UGUIHelper.viewportToCanvasPosition(canvasRect, Camera.main.WorldToViewportPoint(startPos));
        destRect.anchoredPosition = NLib.UGUIHelper.worldToCanvasPosition(canvas.worldCamera, canvasRect, destPos);

        create<UIChestGainEvent>(new Data()
        {
            startObject = startObject,
            destObject = destObject,
            eventCount = eventcount,
            moveSpeed = 8f,
            itemType = itemType,
            poolName = ePool.UIChestGainItem
        }, doneCallback);

        Destroy(startObject);
        Destroy(destObject);
    }

    protected override NLib.BasePool createItemObject(int itemType, string poolName)
    {
        m_centerScaleRange = new Vector2(9, 9);
        m_centerTRange = new Vector2(0.2f, 0.3f);

        var item = GamePoolManager.instance.pop<UIChestGainItem>(poolName);
        PlayScene playScene;
        if (item != null && GameSceneManager.instance.tryGetCurrentScene(eScene.Play, out playScene))
        {
            item.transform.SetParent(playScene.getUI<UIPlayScene>().gainItemHolder);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.initialize(itemType);
            return item;
        }
        return null;
    }

    protected override float getCenterPositionAngle()
    {
        // Integer Range excludes its max, so 0 and 1 come up with even odds, giving an angle of
        // 160 or -160.
        return UnityEngine.Random.Range(0, 2) == 0 ? 160 : -160;
    }
}
