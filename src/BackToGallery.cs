/*
 * Ends any running dialogue conversation, then loads the Start scene through the save system.
 */
using PixelCrushers;
using PixelCrushers.DialogueSystem;
using UnityEngine;
public class BackToGallery : MonoBehaviour
{
    public void GoBackToGallery()
    {
        DialogueManager.StopConversation();
        SaveSystem.LoadScene("Start");
    }
}
