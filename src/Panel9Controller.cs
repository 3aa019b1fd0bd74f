/*
 * Shows or hides this panel's background through its alpha. The background stays visible only
 * while the portrait object is active and the image has a sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel9Controller : MonoBehaviour
{
    private Image image;  // The Image component
    
    public GameObject portraitImageGO;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();

        // With no portrait assigned, falls back to a sibling named Portrait Image. If none exists,
        // UnfocusPanelBG warns and does nothing.
        if (portraitImageGO == null)
        {
            Transform t = transform.parent.Find("Portrait Image");
            if (t != null)
            {
                portraitImageGO = t.gameObject;
            }
        }
    }

    public void UnfocusPanelBG()
    {
        if (image == null || portraitImageGO == null)
        {
            Debug.LogWarning("Faltan referencias en Panel9Controller");
            return;
        }

        // Only the alpha changes; the image's RGB tint is kept.
        Color currentColor = image.color;

        if (portraitImageGO.activeSelf && image.sprite != null)
        {
            currentColor.a = 1f;
        }
        else
        {
            currentColor.a = 0f;
        }

        image.color = currentColor;
    }
}
