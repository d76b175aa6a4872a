// Stand-in for DOTween's path component (DG.Tweening.DOTweenPath): moves its object through its way points once it starts.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float duration = 1f;
        public List<Vector3> wps = new List<Vector3>();

        private void Start()
        {
            if (wps.Count == 0)
                return;
            var points = new List<Vector3>(wps);
            points.Insert(0, transform.position);
            DOTween.to(this, () => 0f, t =>
            {
                float scaled = t * (points.Count - 1);
                int index = Mathf.Min((int)scaled, points.Count - 2);
                transform.position = Vector3.Lerp(points[index], points[index + 1], scaled - index);
            }, 1f, duration).SetEase(Ease.Linear);
        }
    }
}
