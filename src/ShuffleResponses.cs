/*
 * Shuffles the dialogue response menu in place with a Fisher–Yates pass when the response-menu
 * message arrives.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class ShuffleResponses : MonoBehaviour
{
    void OnConversationResponseMenu(Response[] responses)
    {
        int n = responses.Length;
        for (int i = 0; i < n; i++)
        {
            int k = i + Random.Range(0, n - i);
            Response value = responses[k];
            responses[k] = responses[i];
            responses[i] = value;
        }
    }
}
