/*
 * Holds inspector settings for a 680 by 1200 starting window and a 9:19.5 aspect ratio.
 */
using UnityEngine;

public class WindowAspectRatioController : MonoBehaviour
{
    public int initialWidth = 680;
    public int initialHeight = 1200;

    public float aspectWidth = 9f;
    public float aspectHeight = 19.5f;

    void Start()
    {
    }

    void Update()
    {
    }
}
