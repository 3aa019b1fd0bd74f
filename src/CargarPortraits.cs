using UnityEngine;
using UnityEngine.UI;
using TMPro;
using PixelCrushers.DialogueSystem;
    
/// <summary>
/// One handbook entry: LoadPortrait fills it from the actor's Lua fields, and LoadInfo shows it in
/// the shared character panel and highlights it.
/// </summary>
public class CargarPortraits : MonoBehaviour
{
    public Image actorPortrait;  // Reference to the UI Image that will display the portrait
    public string actorName;
    public string actorDesc;
    public static CargarPortraits lastPressedButton;
    private Sprite loadedSprite;

    public void LoadPortrait(Actor actor)
    {
        if (actorPortrait != null)
        {
            
            actorName = actor.Name;
            // Notes and Face Portrait are read from the Lua actor table by the actor's name.
            string dialogueActorDesc = DialogueLua.GetActorField(actorName, "Notes").asString;

            // actorDesc keeps its previous value when no string comes back.
            if(dialogueActorDesc != null)
            {
                actorDesc = dialogueActorDesc;
            }

            string actorPortraitFile = DialogueLua.GetActorField(actorName, "Face Portrait").asString;
            
        
            // The field is used as a Resources path without extension; if no texture loads there,
            // the portrait sprite becomes null.
            if (actorPortraitFile != null) // Carga imagen de resources
            {
                Debug.Log(actorPortraitFile); // Debug log to check the sprite path
                
                loadedSprite = LoadSpriteFromResources(actorPortraitFile);
                actorPortrait.sprite = loadedSprite;
            }
            else
            {
                actorPortrait.sprite = null;
            }
        }
        else
        {
            Debug.LogWarning("actorPortrait Image no está asignado.");
        }
    }

    private Sprite LoadSpriteFromResources(string path)
    {
        Texture2D texture = Resources.Load<Texture2D>(path);
        if (texture != null)
        {
            // Creates a new sprite over the full texture with a centered pivot on every call;
            // nothing caches it.
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        return null; // Return null if texture is not found
    }

    // The sprite made for this entry goes with it when the handbook closes.
    private void OnDestroy()
    {
        Destroy(loadedSprite);
    }

    public void LoadInfo()
    {

        // lastPressedButton is static, so only one entry stays yellow across all instances, and
        // the previous one turns back to white.
        if (lastPressedButton != null) // Cambia el color del ultimo boton al color original
        {
            lastPressedButton.GetComponentInParent<Image>().color = Color.white;
        }
        
        GetComponentInParent<Image>().color = Color.yellow;
        // Requires CharacterPanelManager.instance to be set by that component's Awake.
        CharacterPanelManager.instance.actorName.text = actorName;
        CharacterPanelManager.instance.actorDesc.text = actorDesc;
        lastPressedButton = this;
    }
}
