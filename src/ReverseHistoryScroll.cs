/*
 * Scrolls a scroll view to its bottom one frame after MoveScroll is called.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem.UnityGUI;
using UnityEngine.Rendering;
using System.Collections;

public class ReverseHistoryScroll : MonoBehaviour
{
   public ScrollRect scrollRect;

   public void MoveScroll()
   {
        StartCoroutine(ScrollToBottomNextFrame());
   }

   private IEnumerator ScrollToBottomNextFrame()
    {
        // Waiting a frame and forcing a canvas rebuild lets new content settle its size before the
        // position is set. A position of 0 means the bottom.
        yield return null;
        Canvas.ForceUpdateCanvases();
        scrollRect.verticalNormalizedPosition = 0f;
    }
}
