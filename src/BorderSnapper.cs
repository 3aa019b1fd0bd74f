/*
 * Snaps this UI element into a bar of fixed thickness along one edge of its parent rect.
 * BorderSnap stretches the anchors along the chosen side, pins the pivot to that edge and zeroes
 * the offset, so the bar spans the parent's full length and grows inward from the edge.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteAlways]
public class BorderSnapper : MonoBehaviour
{
    public enum Side { Top, Bottom, Left, Right }
    public Side side;
    public float thickness = 10f;

    private RectTransform rt;
    private RectTransform parentRt;

    public void BorderSnap()
    {
        if (rt == null) rt = GetComponent<RectTransform>();
        // Both references are cached on the first call, and the object needs a parent; it cannot
        // sit at the root of the hierarchy.
        if (parentRt == null) parentRt = transform.parent.GetComponent<RectTransform>();

        if (rt == null || parentRt == null) return;

        switch (side)
        {
            case Side.Top:
                rt.anchorMin = new Vector2(0, 1);
                rt.anchorMax = new Vector2(1, 1);
                rt.pivot = new Vector2(0.5f, 1);
                // A sizeDelta x of 0 makes the width equal the anchor span, which is the parent's
                // width, while y is the bar's height; thickness 10 on a 300-wide parent gives a
                // 300 by 10 bar.
                rt.sizeDelta = new Vector2(0, thickness);
                rt.anchoredPosition = Vector2.zero;
                break;

            case Side.Bottom:
                rt.anchorMin = new Vector2(0, 0);
                rt.anchorMax = new Vector2(1, 0);
                rt.pivot = new Vector2(0.5f, 0);
                rt.sizeDelta = new Vector2(0, thickness);
                rt.anchoredPosition = Vector2.zero;
                break;
            case Side.Left:
                rt.anchorMin = new Vector2(0, 0);
                rt.anchorMax = new Vector2(0, 1);
                rt.pivot = new Vector2(0, 0.5f);
                rt.sizeDelta = new Vector2(thickness, 0);
                rt.anchoredPosition = Vector2.zero;
                break;

            case Side.Right:
                rt.anchorMin = new Vector2(1, 0);
                rt.anchorMax = new Vector2(1, 1);
                rt.pivot = new Vector2(1, 0.5f);
                rt.sizeDelta = new Vector2(thickness, 0);
                rt.anchoredPosition = Vector2.zero;
                break;
        }
    }
}
