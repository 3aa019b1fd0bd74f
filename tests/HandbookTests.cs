/*
 * Drives the handbook button of CharacterPanelManager. Opening fills the portrait row with one
 * entry per camper, disables the day-plan button and swaps the button sprite. Choosing an entry
 * shows its name and description and highlights it. Closing empties the row and hides the pages.
 */
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HandbookTests : EngineTest
{
    [Fact]
    public void OpensWithTheCampersChoosesAnEntryAndClosesOnTheFirstPage()
    {
        // Clears the static instance so that the manager in the loaded scene becomes the one in
        // use.
        CharacterPanelManager.instance = null;
        Scenes.LoadDialogueManager();
        Scenes.LoadHandbook();
        CharacterPanelManager manager = Scenes.handbookButton;
        Transform handbook = manager.handbook.transform;
        Transform row = handbook.Find("Page 5/Portraits Row");
        Button button = manager.GetComponent<Button>();

        button.onClick.Invoke();
        CargarPortraits[] entries = row.Cast<Transform>().Select(t => t.GetComponent<CargarPortraits>()).ToArray();
        Assert.Equal(new[] { "Elliot", "Finn", "Gabriel", "Noah" }, entries.Select(e => e.actorName));
        Assert.Equal("Finn is at camp this summer.", entries[1].actorDesc);
        Assert.All(entries, e => Assert.Equal(256, e.actorPortrait.sprite.texture.width));
        Assert.True(manager.handbook.activeSelf && manager.BGPanel.activeSelf);
        Assert.False(manager.dayplanButton.GetComponent<Button>().interactable);
        Assert.True(manager.handbook.GetComponent<Animator>().GetBool("isOpening"));
        // While the handbook is open the button shows the closedButton sprite, and it shows
        // openButton once closed.
        Assert.Same(manager.closedButton, manager.GetComponent<Image>().sprite);
        Assert.False(manager.particleSystemToDisable.isPlaying);

        entries[0].LoadInfo();
        Assert.Equal("Elliot", manager.actorName.text);
        Assert.Equal("Elliot is at camp this summer.", manager.actorDesc.text);
        Assert.Equal(Color.yellow, entries[0].GetComponent<Image>().color);
        // Picking another entry returns the previous one to white.
        entries[2].LoadInfo();
        Assert.Equal(Color.white, entries[0].GetComponent<Image>().color);
        Assert.Equal(Color.yellow, entries[2].GetComponent<Image>().color);

        // The handbook is closed from page 3 but still reopens on the first page, as the alpha
        // check after reopening shows.
        manager.handbook.GetComponent<KeepPosition>().currentPage = 3;
        button.onClick.Invoke();
        PlayerLoop.RunFrame();
        Assert.Equal(0, row.childCount);
        Assert.False(manager.handbook.activeSelf || manager.BGPanel.activeSelf);
        Assert.True(manager.dayplanButton.GetComponent<Button>().interactable);
        Assert.Same(manager.openButton, manager.GetComponent<Image>().sprite);
        Assert.All(handbook.Cast<Transform>(), page => Assert.Equal(0f, page.GetComponent<CanvasGroup>().alpha));

        button.onClick.Invoke();
        // Of the five pages only the first is visible, and the row is refilled with the four
        // campers.
        Assert.Equal(new[] { 1f, 0f, 0f, 0f, 0f }, handbook.Cast<Transform>().Select(page => page.GetComponent<CanvasGroup>().alpha));
        Assert.Equal(4, row.childCount);
    }

    [Fact]
    public void AnActorWithNoPortraitGetsNoSprite()
    {
        Scenes.LoadHandbook();
        var entry = Scenes.handbookButton.characterPortrait.GetComponent<CargarPortraits>();
        DialogueLua.SetActorField("Barry", "Face Portrait", "Portraits/Barry");
        entry.actorPortrait.sprite = Scenes.Art(8, 8);
        // Barry's portrait field names a path while Zoran has none; in both cases the stale sprite
        // is replaced by null.
        entry.LoadPortrait(new Actor { Name = "Barry" });
        Assert.Null(entry.actorPortrait.sprite);
        entry.actorPortrait.sprite = Scenes.Art(8, 8);
        entry.LoadPortrait(new Actor { Name = "Zoran" });
        Assert.Null(entry.actorPortrait.sprite);
    }
}
