// Stand-in for DOTween (DG.Tweening): the shortcut tweens the game calls on engine components.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.to(target, () => target.localPosition.y, y =>
            {
                Vector3 pos = target.localPosition;
                pos.y = y;
                target.localPosition = pos;
            }, endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            // The shortest way round on each axis, as DOTween's default rotate mode turns.
            Vector3 start = Vector3.zero, delta = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                start = target.localEulerAngles;
                delta = new Vector3(Mathf.DeltaAngle(start.x, endValue.x), Mathf.DeltaAngle(start.y, endValue.y), Mathf.DeltaAngle(start.z, endValue.z));
            }, t => target.localEulerAngles = start + delta * t);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.to(target, () => target.anchoredPosition.y, y =>
            {
                Vector2 pos = target.anchoredPosition;
                pos.y = y;
                target.anchoredPosition = pos;
            }, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.to(target, () => target.color.a, a =>
            {
                Color color = target.color;
                color.a = a;
                target.color = color;
            }, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.to(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        /// <summary>
        /// In this stub the complete argument is ignored and 0 is always returned. In DOTween,
        /// complete true first jumps the tweens to their end, and the call returns how many tweens
        /// were killed.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target);
        }
    }
}
