// Stand-in for the maker's NLib: UGUIHelper, positions on the UI canvas (its local space, origin at its center).
using UnityEngine;

namespace NLib
{
    public static class UGUIHelper
    {
        /// <summary>A viewport point (0..1) as an anchored position on the canvas.</summary>
        public static Vector2 viewportToCanvasPosition(RectTransform canvasRect, Vector3 viewportPosition)
        {
            Vector2 size = canvasRect.sizeDelta;
            return new Vector2((viewportPosition.x - 0.5f) * size.x, (viewportPosition.y - 0.5f) * size.y);
        }

        /// <summary>The world position of a UI element as an anchored position on the canvas. UI elements lie in the
        /// canvas plane, so the canvas's own transform gives it; the camera changes nothing there.</summary>
        public static Vector2 worldToCanvasPosition(Camera camera, RectTransform canvasRect, Vector3 worldPosition)
        {
            return canvasRect.InverseTransformPoint(worldPosition);
        }

        /// <summary>The mouse as a world position on the canvas plane.</summary>
        public static Vector3 mouseToScreenSpacePosition(Canvas canvas)
        {
            var canvasRect = (RectTransform)canvas.transform;
            Vector3 mouse = Input.mousePosition;
            return canvasRect.TransformPoint(viewportToCanvasPosition(canvasRect, new Vector3(mouse.x / Screen.width, mouse.y / Screen.height)));
        }
    }
}
