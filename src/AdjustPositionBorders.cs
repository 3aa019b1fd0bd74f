/*
 * Once at startup, moves topObject up and bottomObject down by half of backgroundImage's height; a
 * height of 400 gives y = 200 and -200.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustPositionBorders : MonoBehaviour
{
    public RectTransform backgroundImage;
    public RectTransform topObject;
    public RectTransform bottomObject;
    private void Start()
    {
        topObject.anchoredPosition = new Vector2(0, backgroundImage.rect.height / 2);
        bottomObject.anchoredPosition = new Vector2(0, -backgroundImage.rect.height / 2);
    }
}
