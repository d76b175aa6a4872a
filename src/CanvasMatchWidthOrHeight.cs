/*
 * Sets the CanvasScaler match on Awake from height divided by width: 0.6 or more matches width
 * (0), anything lower matches height (1).
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasMatchWidthOrHeight : MonoBehaviour
{
    private void Awake()
    {
        var scaler = GetComponent<CanvasScaler>();
        float width = Screen.width;
        float height = Screen.height;
        var ratio = height / width;
        if (ratio >= 0.6f)
        {
            scaler.matchWidthOrHeight = 0f;
        }
        else
        {
            scaler.matchWidthOrHeight = 1f;
        }
    }
}
