/*
 * On Awake, copies data stored under the old Dialogue Manager save key into the ConversationState
 * and DialogueSystem keys of the current saved game. A key that already holds data is never
 * overwritten, and the old key is left in place.
 */
using UnityEngine;
using PixelCrushers;

public class SaveKeyMigrationTool : MonoBehaviour
{
    void Awake()
    {
        MigrateOldSaveKeys();
    }

    void MigrateOldSaveKeys()
    {
        string oldKey = "Dialogue Manager";
        string newKeyConvo = "ConversationState";  // a donde va el estado anterior.
        string newKeyDialogueSystem = "DialogueSystem";  // donde va la config general o lo que hace de respaldo.

        SavedGameData savedState = SaveSystem.currentSavedGameData;

        string oldSavedState = savedState.GetData(oldKey);
        if (!string.IsNullOrEmpty(oldSavedState))
        {
            // A value with exactly two pipe-separated parts is read as general setup followed by
            // conversation state. For example, "A|B" puts B under ConversationState and A under
            // DialogueSystem.
            string[] parts = oldSavedState.Split('|');

            if (parts.Length == 2)
            {
                string oldGeneralSetup = parts[0];
                string oldConversationState = parts[1];

                if (string.IsNullOrEmpty(savedState.GetData(newKeyConvo)))
                {
                    savedState.SetData(newKeyConvo, -1, oldConversationState);
                    Debug.Log("Migrated ConversationState to: " + newKeyConvo);
                }

                if (string.IsNullOrEmpty(savedState.GetData(newKeyDialogueSystem)))
                {
                    savedState.SetData(newKeyDialogueSystem, -1, oldGeneralSetup);
                    Debug.Log("Migrated DialogueSystem to: " + newKeyDialogueSystem);
                }
            }
            else if (string.IsNullOrEmpty(savedState.GetData(newKeyDialogueSystem)))
            {
                savedState.SetData(newKeyDialogueSystem, -1, oldSavedState);
                Debug.Log("Migrated DialogueSystem (raw) to: " + newKeyDialogueSystem);
            }
        }
    }
}
