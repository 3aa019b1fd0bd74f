/*
 * Exercises the dialogue-side scripts: the Lua functions the Dialogue Manager registers, the name
 * input that sets the player's display name, subtitle markup, response shuffling and
 * locked-response labels. Components are built with Host.Make and switched on with
 * SetActive(true), and they act once activated.
 */
using System.Linq;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.MenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : EngineTest
{
    [Fact]
    public void DialogueScriptFunctionsWorkWhileEnabled()
    {
        Scenes.LoadDialogueManager();
        GameObject manager = Scenes.dialogueManager;

        // NameChecker returns false for an acceptable name and true for a rejected one. "Al" and
        // "Maximilian" fall outside the allowed length, and digits, symbols and spaces are
        // rejected.
        Assert.False(Lua.Run("return NameChecker(\"Max\")").AsBool);
        Assert.All(new[] { "", "   ", "Al", "Maximilian", "Max1", "Max$", "Max!", "Jo Jo", "Max Power" },
            name => Assert.True(Lua.Run($"return NameChecker(\"{name}\")").AsBool, name));
        Assert.True(Lua.Run("return GameObjectExists(\"Dialogue Manager\")").AsBool);
        Assert.False(Lua.Run("return GameObjectExists(\"Barry\")").AsBool);
        Lua.Run("PlayMusic(\"3\")");
        Assert.Equal(3, manager.GetComponent<MusicManager>().playingTrack);
        // SkipIntro is true while passedJobInterview is unset and false once it is set to false.
        DialogueLua.SetVariable("passedJobInterview", null);
        Assert.True(Lua.Run("return SkipIntro()").AsBool);
        DialogueLua.SetVariable("passedJobInterview", false);
        Assert.False(Lua.Run("return SkipIntro()").AsBool);

        // With the manager disabled, NameChecker yields nil while SkipIntro still returns a value.
        manager.SetActive(false);
        Assert.Null(Lua.Run("return NameChecker(\"Max\")").asString);
        Assert.NotNull(Lua.Run("return SkipIntro()").asString);
    }

    [Fact]
    public void TheTypedNameBecomesThePlayersDisplayName()
    {
        GameObject input = Host.Make("Name Input", null, typeof(SaveNewValeu));
        input.SetActive(true);
        input.GetComponent<SaveNewValeu>().OnInputFieldValueChanged("Sam");
        Assert.Equal("Sam", DialogueLua.GetActorField("Player", "Display Name").asString);
    }

    [Fact]
    public void SubtitlesAreStyledOnlyDuringAConversation()
    {
        GameObject ui = Host.Make("Dialogue UI", null, typeof(SpecialText));
        ui.SetActive(true);
        SpecialText special = ui.GetComponent<SpecialText>();
        DialogueManager.StartConversation("Lake Night");
        Subtitle subtitle = DialogueManager.currentConversationState.subtitle;

        // Text between asterisks gets a wiggle, the name Max is bolded, and parenthesised text is
        // italic with a bounce.
        subtitle.formattedText.text = "*sighs* Hello Max (quietly)";
        special.SpecialTextCheck();
        Assert.Equal("<wiggle a=0.2>*sighs*</wiggle> Hello <b>Max</b> <i><bounce a=0.05 f=0.5>(quietly)</bounce></i>", subtitle.formattedText.text);
        // The leading space is trimmed and Maxwell stays plain, so names match whole words only;
        // Finn is bolded.
        subtitle.formattedText.text = " Maxwell and Finn";
        special.SpecialTextCheck();
        Assert.Equal("Maxwell and <b>Finn</b>", subtitle.formattedText.text);
        subtitle.formattedText.text = "The lake (at night)";
        // A Background sequence puts a waitfor tag in front and leaves the parentheses unstyled.
        subtitle.sequence = "Background(Lake)";
        special.SpecialTextCheck();
        Assert.Equal("<waitfor=1>The lake (at night)", subtitle.formattedText.text);

        subtitle.formattedText.text = "*sighs*";
        // Once the conversation stops, SpecialTextCheck leaves the text untouched.
        DialogueManager.StopConversation();
        special.SpecialTextCheck();
        Assert.Equal("*sighs*", subtitle.formattedText.text);
    }

    [Fact]
    public void TheResponseMenuKeepsItsResponsesInAnotherOrder()
    {
        GameObject ui = Host.Make("Dialogue UI", null, typeof(ShuffleResponses));
        ui.SetActive(true);
        Response[] responses = Enumerable.Range(0, 6).Select(_ => new Response()).ToArray();
        bool reordered = false;
        for (int menu = 0; menu < 10; menu++)
        {
            // The component reorders the passed array in place, so each round sends a fresh copy
            // and checks that it still holds the same six responses.
            Response[] shown = (Response[])responses.Clone();
            ui.SendMessage("OnConversationResponseMenu", shown);
            Assert.True(shown.ToHashSet().SetEquals(responses));
            reordered |= !shown.SequenceEqual(responses);
        }
        // Over ten rounds, at least one order must differ from the original.
        Assert.True(reordered);
    }

    [Fact]
    public void ALockedResponseSaysLocked()
    {
        GameObject menu = Host.Make("Response Menu", null);
        TextMeshProUGUI[] labels = new[] { false, true }.Select(interactable =>
        {
            // The first button is made non-interactable and the second interactable; both labels
            // start with the same text before the menu is activated.
            GameObject button = Host.Make("Response", menu.transform, typeof(Button), typeof(LockedResponseManager));
            button.GetComponent<Button>().interactable = interactable;
            var label = Host.Make("Label", button.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            label.text = "Tell the truth";
            return label;
        }).ToArray();
        menu.SetActive(true);
        Assert.Equal("Locked", labels[0].text);
        Assert.Equal("Tell the truth", labels[1].text);
    }
}
