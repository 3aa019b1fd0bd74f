/*
 * Checks the Galleries component on the Dialogue Manager and the gallery panel: unlocking from
 * Lua, clearing on a new game, and the panel's viewers, image browser and replay buttons.
 * LoadGalleries clears the galleries first, so every unlock state comes from the test itself.
 */
using System.Linq;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.VisualNovelFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GalleryTests : EngineTest
{
    private static Galleries LoadGalleries()
    {
        Scenes.LoadDialogueManager();
        Galleries galleries = Scenes.dialogueManager.GetComponent<Galleries>();
        galleries.ClearAll();
        return galleries;
    }

    [Fact]
    public void ADialogueScriptUnlocksAGalleryOnceAndWarnsOfAnUnknownOne()
    {
        Galleries galleries = LoadGalleries();
        string printed = Printed(() =>
        {
            Lua.Run("UnlockGallery(\"Lake\")");
            Lua.Run("UnlockGallery(\"Lake\")");
            Lua.Run("UnlockGallery(\"Beach\")");
        });
        Assert.True(galleries.galleries[0].IsUnlocked());
        Assert.False(galleries.galleries[1].IsUnlocked());
        // The second unlock of Lake prints nothing more; exactly one line carries the alert.
        Assert.Single(printed.Split('\n'), line => line.Contains("Alert: Unlocked gallery: Lake"));
        Assert.Contains("Warning: Dialogue System: UnlockGallery(\"Beach\"): Can't find gallery in list.", printed);
    }

    [Fact]
    public void ANewGameClearsGalleriesOnlyWhenSetTo()
    {
        Galleries galleries = LoadGalleries();
        galleries.UnlockGallery("Lake");
        // With resetInNewGames left false, a restart keeps Lake unlocked.
        galleries.OnRestartGame();
        Assert.True(galleries.galleries[0].IsUnlocked());
        galleries.resetInNewGames = true;
        galleries.OnRestartGame();
        Assert.False(galleries.galleries[0].IsUnlocked());
    }

    [Fact]
    public void ThePanelShowsLockedAndUnlockedGalleriesTheirImagesAndReplays()
    {
        Galleries galleries = LoadGalleries();
        Gallery lake = galleries.galleries[0];
        lake.Unlock();
        // No conversation runs here, so the later check that a replay starts one is meaningful.
        DialogueManager.StopConversation();
        GalleryPanel panel = Scenes.galleryPanel;
        panel.gameObject.SetActive(true);
        PlayerLoop.RunFrame();

        Transform[] viewers = panel.LayoutGroup.transform.Cast<Transform>().ToArray();
        // There is one viewer per gallery in list order, and the locked Campfire viewer has all of
        // its buttons disabled.
        Assert.Equal(new[] { "Lake", "Campfire" }, viewers.Select(v => v.name));
        Assert.Same(lake.image, viewers[0].GetComponent<Image>().sprite);
        Assert.All(viewers[1].GetComponentsInChildren<Button>(), b => Assert.False(b.interactable));

        Button[] buttons = viewers[0].GetComponentsInChildren<Button>();
        buttons[0].onClick.Invoke();
        Assert.True(panel.imageViewerPanel.activeSelf);
        Assert.Same(lake.images[0], panel.imageViewer.sprite);
        // Prev from the first image wraps to index 2, the last of Lake's three images; next twice
        // then goes from 2 to 0 to 1.
        panel.prevButton.onClick.Invoke();
        Assert.Same(lake.images[2], panel.imageViewer.sprite);
        panel.nextButton.onClick.Invoke();
        panel.nextButton.onClick.Invoke();
        Assert.Same(lake.images[1], panel.imageViewer.sprite);
        panel.closeButton.onClick.Invoke();
        Assert.False(panel.imageViewerPanel.activeSelf);

        // The replay button loads the Gameplay scene and hides the panel; the conversation starts
        // only on the following frame.
        buttons[1].onClick.Invoke();
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.False(DialogueManager.isConversationActive);
        PlayerLoop.RunFrame();
        Assert.True(DialogueManager.isConversationActive);
        Assert.Equal("Lake Night", DialogueManager.lastConversationStarted);
        Assert.False(panel.gameObject.activeSelf);

        galleries.UnlockGallery("Campfire");
        panel.gameObject.SetActive(true);
        PlayerLoop.RunFrame();
        viewers = panel.LayoutGroup.transform.Cast<Transform>().ToArray();
        // Reopening rebuilds the viewers rather than adding to them, so there are still two, and
        // Campfire's buttons are now enabled.
        Assert.Equal(2, viewers.Length);
        Assert.All(viewers[1].GetComponentsInChildren<Button>(), b => Assert.True(b.interactable));
    }
}
