using UnityEngine;
using UnityEngine.UI;

public class AndroidBGScaleAdjuster : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
