/*
 * Adds wiggle, bounce and rich-text tags to the active conversation's current subtitle:
 * SpecialTextCheck runs ProcessText on the formatted text and writes the result back only when it
 * changed. ProcessText wiggles the first span enclosed in asterisks, bolds the listed names and
 * places, and italicizes and bounces the first span in parentheses.
 */
using Febucci.UI;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

public class SpecialText : MonoBehaviour
{
    public void SpecialTextCheck()
    {
        if (DialogueManager.isConversationActive)
        {
            DialogueEntry entry = DialogueManager.currentConversationState.subtitle.dialogueEntry;
            string text = DialogueManager.currentConversationState.subtitle.formattedText.text;

            string processedText = ProcessText(text);

            if (processedText != text)
            {
                DialogueManager.currentConversationState.subtitle.formattedText.text = processedText;
            }
        }

    }

    public void FakeLoading()
    {
    }


    private string ProcessText(string text)
    {
        List<string> words = new List<string>();
        words.Add("Camp Arcadia");
        words.Add("Barry");
        words.Add("Elliot");
        words.Add("Max");
        words.Add("Zoran");
        words.Add("Finn");
        words.Add("Gabriel");
        words.Add("Samuel");
        words.Add("Noah");
        words.Add("Wyatt");
        words.Add("Kaito");
        words.Add("Liam");
        words.Add("Aiden");
        // 1. Procesar textos entre asteriscos
        int starStartIndex = text.IndexOf("*");
        // Only the first pair of asterisks is handled, and the asterisks stay in the text inside
        // the wiggle tag.
        int starEndIndex = text.IndexOf("*", starStartIndex + 1);
        if (starStartIndex >= 0 && starEndIndex >= 0)
        {
            text = text.Substring(0, starStartIndex) + "<wiggle a=0.2>*" + text.Substring(starStartIndex + 1, starEndIndex - starStartIndex - 1) + "*</wiggle>" + text.Substring(starEndIndex + 1);
        }

        // 2. Procesar textos que deben ser negritas
        foreach (string word in words)
        {
            // Word boundaries stop names from matching inside longer words, so "Maxwell" is left
            // plain while "Max" is bolded.
            string pattern = @"\b" + word + @"\b";
            text = Regex.Replace(text, pattern, "<b>" + word + "</b>");
        }

        // 3. Procesar textos entre paréntesis
        int parStartIndex = text.IndexOf("(");
        // When there is no "(" the start index is -1, so the search begins at 0, but the guard
        // still skips the block.
        int parEndIndex = text.IndexOf(")", parStartIndex + 1);
        if (parStartIndex >= 0 && parEndIndex >= 0)
        {
            text = text.Substring(0, parStartIndex) + "<i><bounce a=0.05 f=0.5>(" + text.Substring(parStartIndex + 1, parEndIndex - parStartIndex - 1) + ")</bounce></i>" + text.Substring(parEndIndex + 1);
        }

        if(text.StartsWith(" "))
        {
            text = text.TrimStart();
        }

        // For a sequence containing "Background", the result is replaced by the subtitle's stored
        // text prefixed with <waitfor=1>, and this is also written to the subtitle directly.
        if (DialogueManager.currentConversationState.subtitle.sequence.Contains("Background"))
        {
            string firstText = DialogueManager.currentConversationState.subtitle.formattedText.text;
            text = "<waitfor=1>" + firstText;
            DialogueManager.currentConversationState.subtitle.formattedText.text = text;
        }
        return text;
    }
}
