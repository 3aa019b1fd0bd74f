/*
 * Every frame, after other updates have run, copies the target's world position, rotation and size
 * delta onto this element so it tracks the target frame.
 */
using UnityEngine;

public class FrameFitter : MonoBehaviour
{
    public RectTransform targetToMatch; // Frame target
    private RectTransform rt; // OwnFrameFitter

    void Awake()
    {
        rt = GetComponent<RectTransform>();
    }

    void LateUpdate()
    {
        if (targetToMatch != null)
        {
            Debug.Log("Ajustando frame");
            rt.position = targetToMatch.position;
            rt.rotation = targetToMatch.rotation;
            rt.sizeDelta = targetToMatch.sizeDelta;
        }
    }
}
