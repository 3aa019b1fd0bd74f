/*
 * Switches the UI from the gallery view to gameplay: it hides the gallery panel and header, shows
 * the stats and gameplay panels, and makes the stats panel fully opaque.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomLoadManager : MonoBehaviour
{
    public GameObject GalleryPanel;
    public GameObject StatsPanel;
    public GameObject GameplayPanel;

    public GameObject GalleryHeader;
    public void LoadManager()
    {
        if (GalleryPanel.activeInHierarchy)
        {
            GalleryPanel.SetActive(false);
        }

        if (GalleryHeader.activeInHierarchy)
        {
            GalleryHeader.SetActive(false);
        }
        
        if (!StatsPanel.activeInHierarchy)
        {
            StatsPanel.SetActive(true);
        }
        
        // The stats panel must have a CanvasGroup, because an alpha left at 0 would keep it
        // invisible even while active.
        if (StatsPanel.GetComponent<CanvasGroup>().alpha == 0)
        {
            StatsPanel.GetComponent<CanvasGroup>().alpha = 1;
        }

        if (!GameplayPanel.activeInHierarchy)
        {
            GameplayPanel.SetActive(true);
        }
    }
}
