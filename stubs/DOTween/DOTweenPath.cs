// Stand-in for DOTween's path component (DG.Tweening.DOTweenPath): the type a field names; no view gives it way points.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
    }
}
