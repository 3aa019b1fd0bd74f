/*
 * Keeps the list of galleries, lets dialogue scripts unlock one by name, and shows a localized
 * alert on the first unlock. Awake sets the static instance and registers UnlockGallery with Lua,
 * so it must run before scripts call it. OnRestartGame clears every gallery only when
 * resetInNewGames is set.
 */
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.VisualNovelFramework
{

    /// <summary>
    /// Manages galleries.
    ///
    /// You can unlock a gallery from a dialogue entry's script field:
    ///
    /// <code>UnlockGallery("galleryName")</code>
    /// </summary>
    public class Galleries : MonoBehaviour
    {
        /// <summary>
        /// The template is localized before formatting, so "Unlocked gallery: {0}" with a gallery
        /// named "Sketches" shows "Unlocked gallery: Sketches".
        /// </summary>
        [Tooltip("When unlocking a gallery, show this alert message. Use {0} where you want to show the name and {1} where you want to show the description.")]
        public string unlockedText = "Unlocked gallery: {0}";

        [Tooltip("When a gallery is locked, show this image, and don't show its name or description.")]
        public Sprite lockedGalleryImage;

        public List<Gallery> galleries;

        [Tooltip("When starting a new game, reset galleries.")]
        public bool resetInNewGames;

        public static Galleries instance;

        private void Awake()
        {
            // If several of these components exist, the last one to wake becomes the instance.
            instance = this;
            Lua.RegisterFunction("UnlockGallery", this, SymbolExtensions.GetMethodInfo(() => UnlockGallery(string.Empty)));
        }

        public void UnlockGallery(string galleryName)
        {
            // Names must match exactly, including case, and the first match wins when names
            // repeat.
            var gallery = galleries.Find(x => string.Equals(x.name, galleryName));
            if (gallery == null)
            {
                Debug.LogWarning($"Dialogue System: UnlockGallery(\"{galleryName}\"): Can't find gallery in list.", this);
            }
            else
            {
                if (DialogueDebug.logInfo) Debug.Log($"Dialogue System: UnlockGallery(\"{galleryName}\")", this);

                // Unlocked galleries are skipped, so calling this again shows no second alert.
                if (!gallery.IsUnlocked())
                {
                    gallery.Unlock();
                    // This is set before the alert so it shows even during a conversation, and it
                    // stays set afterward.
                    DialogueManager.displaySettings.alertSettings.allowAlertsDuringConversations = true;

                    DialogueManager.ShowAlert(string.Format(DialogueManager.GetLocalizedText(unlockedText), DialogueManager.GetLocalizedText(gallery.name), DialogueManager.GetLocalizedText(gallery.description)));
                }
            }
        }

        public void OnRestartGame()
        {
            // Without resetInNewGames, unlocks carry over into a new game.
            if (resetInNewGames) ClearAll();
        }

        public void ClearAll()
        {
            foreach (var item in galleries)
            {
                item.Clear();
            }
            Debug.Log("Achievements cleared from PlayerPrefs.");
        }

    }
}
