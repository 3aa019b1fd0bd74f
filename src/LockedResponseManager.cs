/*
 * When enabled, relabels its button's child text as Locked if the button is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LockedResponseManager : MonoBehaviour
{
    void OnEnable()
    {
        if (GetComponent<Button>().interactable == false)
        {
            GetComponentInChildren<TextMeshProUGUI>().text = "Locked";
        }
    }
}
