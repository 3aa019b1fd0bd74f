using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Copies the player's typed name into the "Player" actor's "Display Name" field on every
/// keystroke.
/// </summary>
public class SaveNewValeu : MonoBehaviour
{
    public string yourVariable;

    // Called when the input field value changes.
    public void OnInputFieldValueChanged(string newValue)
    {
        // Guardar el valor en el inspector
        yourVariable = newValue;

        // Guardar el valor en la base de datos de diálogo de Pixel Crushers
        DialogueLua.SetActorField("Player", "Display Name", yourVariable);
    }
}
