using UnityEngine;

/// <summary>
/// Keeps the page the handbook shows: each time the handbook is shown, the page at currentPage (the
/// handbook's children with a CanvasGroup, in order) is made visible again.
/// </summary>
public class KeepPosition : MonoBehaviour
{
    public int currentPage;

    private void OnEnable()
    {
        int page = 0;
        foreach (Transform child in transform)
        {
            CanvasGroup pageGroup = child.GetComponent<CanvasGroup>();
            if (pageGroup != null)
            {
                if (page == currentPage)
                {
                    pageGroup.alpha = 1f;
                }
                page++;
            }
        }
    }
}
