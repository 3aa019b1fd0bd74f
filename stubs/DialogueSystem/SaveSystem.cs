// Stand-in for the Dialogue System's Save System (PixelCrushers.SaveSystem, SavedGameData), its UI
// panel base (PixelCrushers.UIPanel) and its Menu Framework's MusicManager. There is no audio device:
// MusicManager keeps the track it plays and prints it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PixelCrushers
{
    public class SavedGameData
    {
        private readonly Dictionary<string, string> data = new Dictionary<string, string>();

        /// <summary>
        /// Null when the key is unset.
        /// </summary>
        public string GetData(string key) => data.GetValueOrDefault(key);

        public void SetData(string key, int sceneIndex, string data) => this.data[key] = data;
    }

    public static class SaveSystem
    {
        public static SavedGameData currentSavedGameData = new SavedGameData();

        public static void LoadScene(string sceneName) => SceneManager.LoadScene(sceneName);
    }

    public class UIPanel : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
        }
    }
}

namespace PixelCrushers.DialogueSystem.MenuSystem
{
    public class MusicManager : MonoBehaviour
    {
        public int playingTrack;

        public void PlayGameplayMusic(int index)
        {
            playingTrack = index;
            Debug.Log("Music: gameplay track " + index);
        }
    }
}
