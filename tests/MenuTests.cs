/*
 * Tests drive menu and save components inside an engine test harness and check their visible
 * results. Each test builds objects through Host.Make or the save-menu scene, activates them so
 * their startup code runs, and calls one public method. It then checks the resulting labels, save
 * keys, panel states or printed output.
 */
using System.Linq;
using PixelCrushers;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void SaveSlotsArePagedNamedAndClicked()
    {
        SlotManager slots = Scenes.LoadSaveMenu(null);
        slots.gameObject.SetActive(true);
        // Reads the first Text under each child of slotParent in child order, so it shows only the
        // slots built for the current page.
        string[] Shown() => slots.slotParent.Cast<Transform>().Select(s => s.GetComponentInChildren<Text>().text).ToArray();
        int chosen = -1;
        // Builds ten slots, with slot 1 given a null name; the callback stores whatever index a
        // clicked button reports.
        slots.Initialize(Enumerable.Range(0, 10).Select(i => new SlotData(i == 1 ? null : "Day " + i, null, "2026-12-13")).ToList(), index => chosen = index);
        // Page 0 holds eight of the ten slots, and the null name is shown as "Untitled".
        Assert.Equal(new[] { "Day 0", "Untitled", "Day 2", "Day 3", "Day 4", "Day 5", "Day 6", "Day 7" }, Shown());

        slots.GoToPage(1);
        // The page change is checked only after a frame runs.
        PlayerLoop.RunFrame();
        Assert.Equal(new[] { "Day 8", "Day 9" }, Shown());
        // Child 1 on page 1 reports 9, which is 1 * 8 + 1, so the callback gets the overall slot
        // index rather than the position on the page.
        slots.slotParent.GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(9, chosen);
        slots.UpdateSlot(9, new SlotData("Lake", null, "2026-12-14"));
        Assert.Equal(new[] { "Day 8", "Lake" }, Shown());
    }

    [Fact]
    public void OldSaveDataMovesToTheNewKeysWithoutOverwritingThem()
    {
        var saved = SaveSystem.currentSavedGameData = new SavedGameData();
        saved.SetData("Dialogue Manager", -1, "old state");
        // Activating the object runs the migration, and a value with no '|' is copied whole to the
        // new key.
        Host.Make("Migration", null, typeof(SaveKeyMigrationTool)).SetActive(true);
        Assert.Equal("old state", saved.GetData("DialogueSystem"));

        saved = SaveSystem.currentSavedGameData = new SavedGameData();
        saved.SetData("Dialogue Manager", -1, "setup|conversation");
        // An existing new key is kept, and only the text after '|' goes to ConversationState.
        saved.SetData("DialogueSystem", -1, "newer");
        Host.Make("Migration", null, typeof(SaveKeyMigrationTool)).SetActive(true);
        Assert.Equal("newer", saved.GetData("DialogueSystem"));
        Assert.Equal("conversation", saved.GetData("ConversationState"));

        saved = SaveSystem.currentSavedGameData = new SavedGameData();
        saved.SetData("Dialogue Manager", -1, "setup|conversation");
        Host.Make("Migration", null, typeof(SaveKeyMigrationTool)).SetActive(true);
        // With no newer value present, the text before '|' becomes the new key's value.
        Assert.Equal("setup", saved.GetData("DialogueSystem"));
    }

    [Fact]
    public void BackToGalleryStopsTheConversationAndLoadsStart()
    {
        GameObject back = Host.Make("Back To Gallery", null, typeof(BackToGallery));
        back.SetActive(true);
        DialogueManager.StartConversation("Lake Night");
        back.GetComponent<BackToGallery>().GoBackToGallery();
        Assert.False(DialogueManager.isConversationActive);
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GalleryToGameplaySwitchesThePanels()
    {
        GameObject canvas = Host.Make("Canvas", null, typeof(CustomLoadManager));
        CustomLoadManager load = canvas.GetComponent<CustomLoadManager>();
        load.GalleryPanel = Host.Make("Gallery Panel", canvas.transform);
        load.GalleryHeader = Host.Make("Gallery Header", canvas.transform);
        load.StatsPanel = Host.Make("Stats Panel", canvas.transform, typeof(CanvasGroup));
        // The stats panel starts inactive and fully transparent, so the asserts show that
        // LoadManager both activates it and sets its alpha to 1.
        load.StatsPanel.GetComponent<CanvasGroup>().alpha = 0;
        load.StatsPanel.SetActive(false);
        load.GameplayPanel = Host.Make("Gameplay Panel", canvas.transform);
        load.GameplayPanel.SetActive(false);
        canvas.SetActive(true);

        load.LoadManager();
        Assert.False(load.GalleryPanel.activeSelf || load.GalleryHeader.activeSelf);
        Assert.True(load.StatsPanel.activeSelf && load.GameplayPanel.activeSelf);
        Assert.Equal(1f, load.StatsPanel.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void StudioButtonsOpenTheirPages()
    {
        GameObject links = Host.Make("Links", null, typeof(OpenFanbox));
        links.SetActive(true);
        // Printed captures what the handler outputs, and the test only requires the open-URL line
        // to appear in it.
        Assert.Contains("Open URL: http://studio.fanbox.example", Printed(links.GetComponent<OpenFanbox>().OpenWebsite));
        Assert.Contains("Open URL: https://chat.example/invite", Printed(links.GetComponent<OpenFanbox>().OpenDiscord));
    }
}
