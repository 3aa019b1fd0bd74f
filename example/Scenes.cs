/*
 * Builds the game's scene objects through Host.Make, whose roots stay inactive until the caller
 * activates them. Each loader fills in fields and wiring before that activation, so Awake and
 * OnEnable see them set. An object made under an already active parent wakes during Make itself,
 * before any field set after it. LoadGameplay relies on this: it builds the handbook canvas and
 * activates it, then adds the dialogue UI, name input, save menu, back button and Discord under
 * it, so those wake at once.
 */
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.MenuSystem;
using PixelCrushers.DialogueSystem.VisualNovelFramework;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AssetKits.ParticleImage;

/// <summary>
/// The objects that the game's scenes hold, with the project's components on them, wired as the
/// scene files would wire them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name gets an Actor in the master database plus Lua fields Notes and Face Portrait;
    /// "Elliot" gets the portrait path "Portraits/Elliot".
    /// </summary>
    public static readonly string[] actors = { "Player", "Elliot", "Finn", "Gabriel", "Noah" };
    public static GameObject dialogueManager;
    public static GalleryPanel galleryPanel;
    public static CharacterPanelManager handbookButton;

    /// <summary>
    /// Returns a blank texture as a sprite pivoted at its centre; Art(64, 64) covers a 64 by 64
    /// rectangle.
    /// </summary>
    public static Sprite Art(int width, int height)
    {
        return Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// The persistent Dialogue Manager: the master database, the dialogue script functions, the
    /// galleries and their panel (hidden until shown).
    /// </summary>
    public static void LoadDialogueManager()
    {
        // Replaces any earlier database, so the actors are filled in before the manager's
        // components wake at the end of this method.
        DialogueManager.masterDatabase = new DialogueDatabase();
        foreach (string actor in actors)
        {
            DialogueManager.masterDatabase.actors.Add(new Actor { Name = actor });
            DialogueLua.SetActorField(actor, "Notes", actor + " is at camp this summer.");
            DialogueLua.SetActorField(actor, "Face Portrait", "Portraits/" + actor);
        }
        dialogueManager = Host.Make("Dialogue Manager", null, typeof(EventSystem), typeof(MusicManager), typeof(MyLuaFunctions), typeof(Galleries));
        // Sets the private musicManager field through reflection.
        dialogueManager.GetComponent<MyLuaFunctions>().Wire("musicManager", dialogueManager.GetComponent<MusicManager>());
        // Lake has three viewer images and Campfire has one; each gallery's unlocked state is read
        // from PlayerPrefs under "Gallery_" plus its name.
        dialogueManager.GetComponent<Galleries>().galleries = new List<Gallery>
        {
            new Gallery { name = "Lake", image = Art(320, 180), images = new List<Sprite> { Art(1920, 1080), Art(1920, 1080), Art(1920, 1080) }, replayCommand = "Lake Night" },
            new Gallery { name = "Campfire", image = Art(320, 180), images = new List<Sprite> { Art(1920, 1080) }, replayCommand = "Campfire Talk" },
        };

        // The panel is active itself but sits under an inactive root; hiding it here keeps it
        // hidden when the root is activated.
        GameObject panel = Host.Make("Gallery Panel", dialogueManager.transform, typeof(GalleryPanel));
        panel.SetActive(false);
        galleryPanel = panel.GetComponent<GalleryPanel>();
        galleryPanel.LayoutGroup = Host.Make("Grid", panel.transform, typeof(GridLayoutGroup)).GetComponent<GridLayoutGroup>();
        galleryPanel.template = Host.Make("Viewer", panel.transform, typeof(Image));
        Host.Make("Show", galleryPanel.template.transform, typeof(Button));
        Host.Make("Replay", galleryPanel.template.transform, typeof(Button));
        galleryPanel.imageViewerPanel = Host.Make("Image Viewer", panel.transform);
        Transform viewer = galleryPanel.imageViewerPanel.transform;
        galleryPanel.imageViewer = Host.Make("Image", viewer, typeof(Image)).GetComponent<Image>();
        galleryPanel.nextButton = Host.Make("Next", viewer, typeof(Button)).GetComponent<Button>();
        galleryPanel.prevButton = Host.Make("Previous", viewer, typeof(Button)).GetComponent<Button>();
        galleryPanel.closeButton = Host.Make("Close", viewer, typeof(Button)).GetComponent<Button>();
        // EventSystem.OnEnable sets EventSystem.current here; the hidden gallery panel does not
        // wake.
        dialogueManager.SetActive(true);
    }

    /// <summary>
    /// The Gameplay scene's handbook: its button, the handbook with five pages (the last holding the
    /// portraits row), its background, the day plan button, the character panel's labels, the
    /// sparkles on the button and the portrait entry prefab.
    /// </summary>
    public static GameObject LoadHandbook()
    {
        GameObject canvas = Host.Make("Gameplay Canvas", null);
        handbookButton = Host.Make("Handbook Button", canvas.transform, typeof(Image), typeof(Button), typeof(CharacterPanelManager)).GetComponent<CharacterPanelManager>();
        handbookButton.handbook = Host.Make("Handbook", canvas.transform, typeof(Animator), typeof(KeepPosition));
        // Hidden, so KeepPosition.OnEnable runs only when the handbook is shown.
        handbookButton.handbook.SetActive(false);
        // KeepPosition counts only children with a CanvasGroup, in order, so currentPage 0 shows
        // "Page 1" and 4 shows "Page 5".
        for (int page = 1; page <= 5; page++)
        {
            Host.Make("Page " + page, handbookButton.handbook.transform, typeof(CanvasGroup));
        }
        // Find depends on the loop having made "Page 5"; a null parent would leave the row as an
        // inactive root.
        Host.Make("Portraits Row", handbookButton.handbook.transform.Find("Page 5"));
        handbookButton.BGPanel = Host.Make("Handbook Background", canvas.transform, typeof(Image));
        handbookButton.BGPanel.SetActive(false);
        handbookButton.dayplanButton = Host.Make("Day Plan Button", canvas.transform, typeof(Button));
        handbookButton.actorName = Host.Make("Actor Name", canvas.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        handbookButton.actorDesc = Host.Make("Actor Description", canvas.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        handbookButton.particleSystemToDisable = Host.Make("Sparkles", handbookButton.transform, typeof(ParticleImage)).GetComponent<ParticleImage>();
        handbookButton.GetComponent<Button>().onClick.AddListener(handbookButton.MainButtonToggle);
        handbookButton.openButton = Art(64, 64);
        handbookButton.closedButton = Art(64, 64);

        handbookButton.characterPortrait = Host.Make("Portrait Entry", null, typeof(Image), typeof(Button), typeof(CargarPortraits));
        handbookButton.characterPortrait.GetComponent<CargarPortraits>().actorPortrait = Host.Make("Portrait", handbookButton.characterPortrait.transform, typeof(Image)).GetComponent<Image>();
        handbookButton.characterPortrait.SetActive(true);
        canvas.SetActive(true);
        return canvas;
    }

    /// <summary>
    /// The clock: the hours label and the animator of the time of day.
    /// </summary>
    public static GameObject LoadClock()
    {
        GameObject clock = Host.Make("Clock", null, typeof(Animator), typeof(Controller));
        var hours = Host.Make("Hours", clock.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        clock.GetComponent<Controller>().Wire("Hourstmp", hours).Wire("animator", clock.GetComponent<Animator>());
        clock.SetActive(true);
        return clock;
    }

    /// <summary>
    /// The save menu: its slots' parent and the slot prefab.
    /// </summary>
    public static SlotManager LoadSaveMenu(Transform parent)
    {
        // With an active parent, as in LoadGameplay, SlotManager wakes here, before slotParent and
        // slotPrefab are set.
        SlotManager slots = Host.Make("Save Menu", parent, typeof(SlotManager)).GetComponent<SlotManager>();
        slots.slotParent = Host.Make("Slots", slots.transform).transform;
        slots.slotPrefab = Host.Make("Slot", null, typeof(Button), typeof(Slot));
        slots.slotPrefab.GetComponent<Slot>().saveNameText = Host.Make("Save Name", slots.slotPrefab.transform, typeof(Text)).GetComponent<Text>();
        slots.slotPrefab.SetActive(true);
        return slots;
    }

    /// <summary>
    /// The Gameplay scene: the handbook, the clock, the dialogue UI with its response menu (hidden
    /// until a menu shows), the name input, the save menu with its slot prefab, the back button and
    /// Discord.
    /// </summary>
    public static void LoadGameplay()
    {
        // The canvas is already active, so every Make under it below wakes its components
        // immediately.
        Transform canvas = LoadHandbook().transform;
        LoadClock();
        GameObject dialogueUI = Host.Make("Dialogue UI", canvas, typeof(SpecialText), typeof(ShuffleResponses));
        GameObject menu = Host.Make("Response Menu", dialogueUI.transform);
        // Hidden, so the responses made under it wake only when a menu is shown.
        menu.SetActive(false);
        for (int i = 1; i <= 3; i++)
        {
            GameObject response = Host.Make("Response " + i, menu.transform, typeof(Button), typeof(LockedResponseManager));
            // The labels read "Answer 1" to "Answer 3" in creation order.
            Host.Make("Label", response.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = "Answer " + i;
        }
        Host.Make("Name Input", canvas, typeof(SaveNewValeu));
        LoadSaveMenu(canvas);
        GameObject back = Host.Make("Back To Gallery", canvas, typeof(Button), typeof(BackToGallery));
        back.GetComponent<Button>().onClick.AddListener(back.GetComponent<BackToGallery>().GoBackToGallery);
        // DiscordController wakes at once under the active canvas; Host.RunFramesUntil can then
        // run frames until its connection is made.
        Host.Make("Discord", canvas, typeof(DiscordController));
    }
}
