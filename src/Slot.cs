/*
 * Shows one save slot's name, with "Untitled" for an empty or null name, and forwards button
 * clicks to a callback along with the slot's index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Slot : MonoBehaviour
{
    public Text saveNameText;  // Y el texto aquí

    public void Setup(SlotData data)
    {
        saveNameText.text = string.IsNullOrEmpty(data.saveName) ? "Untitled" : data.saveName;
    }

    public void AssignIndex(int index, Action<int> onSlotClicked)
    {
        GetComponent<Button>().onClick.AddListener(() => {
            onSlotClicked?.Invoke(index); // Llamamos el callback
        });
    }

}
