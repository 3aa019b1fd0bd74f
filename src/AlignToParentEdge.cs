using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Places this object on the top or bottom edge of the area the parent's sprite fills when its
/// aspect ratio is kept.
/// </summary>
public class AlignToParentEdge : MonoBehaviour
{
    public RectTransform parentRectTransform;

    private RectTransform childRectTransform;

    private Image parentImage;

    public enum Alignment { Top, Bottom }
    public Alignment alignment;

    void Start()
    {
        childRectTransform = GetComponent<RectTransform>();
        parentImage = parentRectTransform != null ? parentRectTransform.GetComponent<Image>() : null;
        
        // Missing references are only logged; the guard in AlignChildToParentEdge then skips every
        // update.
        if (parentRectTransform == null)
        {
            Debug.LogError("Parent RectTransform is not assigned.");
        }

        if (parentImage == null)
        {
            Debug.LogError("Parent does not have an Image component.");
        }
    }

    /// <summary>
    /// Recomputed every frame so the child follows any change in the parent's size.
    /// </summary>
    void Update()
    {
        AlignChildToParentEdge();
    }

    void AlignChildToParentEdge()
    {
        if (parentRectTransform == null || childRectTransform == null || parentImage == null) return;

        // Get the parent RectTransform world corners
        Vector3[] parentCorners = new Vector3[4];
        parentRectTransform.GetWorldCorners(parentCorners);

        // Calculate the aspect ratio of the parent image
        float imageAspectRatio = parentImage.sprite.bounds.size.x / parentImage.sprite.bounds.size.y;

        // Get the size of the parent RectTransform
        float parentWidth = parentRectTransform.rect.width;
        float parentHeight = parentRectTransform.rect.height;

        // Adjust the parent width and height to fit the image's aspect ratio
        if (parentWidth / imageAspectRatio > parentHeight)
        {
            parentWidth = parentHeight * imageAspectRatio;
        }
        else
        {
            parentHeight = parentWidth / imageAspectRatio;
        }

        // Calculate the offset to align the child to the chosen edge
        Vector3 alignmentOffset = Vector3.zero;

        if (alignment == Alignment.Top)
        {
            alignmentOffset = new Vector3(0, parentHeight / 2, 0); // Top edge alignment
        }
        else
        {
            alignmentOffset = new Vector3(0, -parentHeight / 2, 0); // Bottom edge alignment
        }

        // Update the position of the child to align with the edge
        childRectTransform.localPosition = alignmentOffset;
    }
}
