using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;
using UnityEngine.EventSystems;
using TMPro;
using AssetKits.ParticleImage;

/// <summary>
/// Opens and closes the handbook, rebuilds its portrait row from the allowed campers on each open,
/// and resets it on close.
/// </summary>
public class CharacterPanelManager : MonoBehaviour
{
    private bool firstTime = true;
    public GameObject handbook;
    public GameObject characterPortrait;
    public GameObject BGPanel;
    public GameObject dayplanButton;
    public TextMeshProUGUI actorName;
    public TextMeshProUGUI actorDesc;
    public static CharacterPanelManager instance;
    public Sprite openButton;
    public Sprite closedButton;
    public ParticleImage particleSystemToDisable;

    private GameObject currentCharacterInstance; // Store instantiated character

    // Hardcoded list of character names - expand as needed! (I chose to do this way because you don't know who knows who by default)
    private string[] campersList = { "Elliot", "Finn", "Gabriel", "Noah" };

    private void Awake()
    {
        // The first instance wins; later ones keep running but cannot be reached through instance.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void MainButtonToggle()
    {
        // The particle effect is stopped on the first toggle only; with no particle image
        // assigned, firstTime stays true and the check repeats.
        if (firstTime == true)
        {
            if (particleSystemToDisable != null)
            {
                firstTime = false;
                particleSystemToDisable.Stop();
            }

        }
        // The handbook's current visibility is the toggle state.
        if (handbook.activeInHierarchy)
        {
            // Requires a KeepPosition component on the handbook; resetting to page 0 makes the
            // next open start there.
            handbook.GetComponent<KeepPosition>().currentPage = 0;

            // Now hide the handbook
            handbook.SetActive(false);
            BGPanel.SetActive(false);
            dayplanButton.GetComponent<Button>().interactable = true;
            GetComponent<Image>().sprite = openButton;

            // Portraits are destroyed on close and created again on open, so each open shows the
            // current database.
            DestroyAllCharactersInColumn();
            // Hides every direct child that has a CanvasGroup; children without one keep their
            // appearance.
            SetAlphaTo0();

            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }
        else
        {
            // First, show the handbook
            handbook.SetActive(true);
            BGPanel.SetActive(true);
            // The day plan button stays disabled while the handbook is open.
            dayplanButton.GetComponent<Button>().interactable = false;

            LoadAllCharacters();
            GetComponent<Image>().sprite = closedButton;

            Animator handbookAnimator = handbook.GetComponent<Animator>();
            handbookAnimator.enabled = true;
            handbookAnimator.SetTrigger("isOpening");

            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
            {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }
    }

    private void LoadAllCharacters()
    {
        // Convert hardcoded list to HashSet for faster lookups
        HashSet<string> allowedCharacters = new HashSet<string>(campersList);

        // Loop through all actors and check if their name is in the hardcoded list
        foreach (var actor in DialogueManager.masterDatabase.actors)
        {
            if (allowedCharacters.Contains(actor.Name))
            {
                LoadCharacter(actor);
            }
        }
    }


    private void LoadCharacter(Actor actor)
    {
        // Instantiate character under "Portraits Row"
        Transform portraitsRow = handbook.transform.Find("Page 5/Portraits Row");
        currentCharacterInstance = Instantiate(characterPortrait, portraitsRow);

        // Assign character data
        CargarPortraits characterScript = currentCharacterInstance.GetComponent<CargarPortraits>();
        if (characterScript != null)
        {
            characterScript.LoadPortrait(actor);
        }
    }

    // Call this method to destroy all child objects
    public void DestroyAllCharactersInColumn()
    {
        // Get the parent GameObject
        Transform portraitsRow = handbook.transform.Find("Page 5/Portraits Row");
        // Destroy takes effect at the end of the frame, so the child list does not change during
        // this loop.
        foreach (Transform child in portraitsRow) // Correct way to iterate
        {
            Destroy(child.gameObject);
        }
    }

    private void SetAlphaTo0()
    {
        foreach (Transform child in handbook.transform)
        {
            if (child.GetComponent<CanvasGroup>() != null)
            {
                child.GetComponent<CanvasGroup>().alpha = 0f;
            }
        }
    }
}
