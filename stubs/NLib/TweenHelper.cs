// Stand-in for the maker's NLib: TweenHelper, the UI fades and moves the game runs through DOTween (start value set at once, optional delay and callbacks). Global namespace: callers without `using NLib;` reach it.
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class TweenHelper
{
    /// <summary>Fades the object's CanvasGroup, adding one when it has none.</summary>
    public static void fadeCanvasGroup(GameObject obj, float from, float to, float duration, bool ignoreTimeScale = false,
        Ease ease = Ease.Linear, Action start = null, Action complete = null, float delay = 0f)
    {
        var canvasGroup = obj.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
            canvasGroup = obj.AddComponent<CanvasGroup>();
        fadeCanvasGroup(canvasGroup, from, to, duration, ignoreTimeScale, ease, start, complete, delay);
    }

    public static void fadeCanvasGroup(CanvasGroup canvasGroup, float from, float to, float duration, bool ignoreTimeScale = false,
        Ease ease = Ease.Linear, Action start = null, Action complete = null, float delay = 0f)
    {
        play(canvasGroup, t => canvasGroup.alpha = Mathf.Lerp(from, to, t), duration, ignoreTimeScale, ease, start, complete, delay);
    }

    public static void moveRectTransform(RectTransform rectTransform, Vector2 from, Vector2 to, float duration, bool ignoreTimeScale = false,
        Ease ease = Ease.Linear, Action start = null, Action complete = null, float delay = 0f)
    {
        play(rectTransform, t => rectTransform.anchoredPosition = Vector2.Lerp(from, to, t), duration, ignoreTimeScale, ease, start, complete, delay);
    }

    public static void fillAmount(Image image, float from, float to, float duration, bool ignoreTimeScale = false,
        Ease ease = Ease.Linear, Action start = null, Action complete = null, float delay = 0f)
    {
        play(image, t => image.fillAmount = Mathf.Lerp(from, to, t), duration, ignoreTimeScale, ease, start, complete, delay);
    }

    // The tween dies with its target; start runs when the delay is over.
    private static void play(UnityEngine.Object target, Action<float> apply, float duration, bool ignoreTimeScale, Ease ease,
        Action start, Action complete, float delay)
    {
        apply(0f);

        TweenCallback run = () =>
        {
            if (start != null)
                start();
            DOTween.to(target, () => 0f, t => apply(t), 1f, duration).SetEase(ease).SetUpdate(ignoreTimeScale).OnComplete(() =>
            {
                if (complete != null)
                    complete();
            });
        };

        if (0f < delay)
            DOTween.to(target, () => 0f, t => { }, 1f, delay).SetUpdate(ignoreTimeScale).OnComplete(run);
        else
            run();
    }
}
