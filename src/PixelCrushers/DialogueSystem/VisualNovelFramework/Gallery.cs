using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.VisualNovelFramework
{

    /// <summary>
    /// One gallery: its name, description and image, the images its viewer shows, and the conversation
    /// that Replay starts.
    /// Its unlocked state is kept in PlayerPrefs under a key made from its name.
    /// </summary>
    [System.Serializable]
    public class Gallery
    {
        public string name;
        public string description;
        public Sprite image;
        public List<Sprite> images;
        [Tooltip("Title of the conversation that Replay starts.")]
        public string replayCommand;

        private string key => "Gallery_" + name;

        public bool IsUnlocked()
        {
            return PlayerPrefs.GetInt(key, 0) == 1;
        }

        public void Unlock()
        {
            PlayerPrefs.SetInt(key, 1);
        }

        public void Clear()
        {
            PlayerPrefs.DeleteKey(key);
        }
    }
}
