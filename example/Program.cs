using System;
using System.Linq;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.VisualNovelFramework;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part: it loads the scenes' objects, runs frames and presses buttons as a player
// would, and prints what the screen shows after each step.
using var discord = new DiscordDesktop();
SceneManager.sceneLoaded += (scene, mode) =>
{
    if (scene.name == "Gameplay") Scenes.LoadGameplay();
};
Scenes.LoadDialogueManager();
SceneManager.LoadScene("Start");
GalleryPanel panel = Scenes.galleryPanel;
Gallery lake = Scenes.dialogueManager.GetComponent<Galleries>().galleries[0];
lake.Clear();

Lua.Run("UnlockGallery(\"Lake\")");
panel.gameObject.SetActive(true);
PlayerLoop.RunFrame();
foreach (Transform viewer in panel.LayoutGroup.transform)
{
    Console.WriteLine($"Gallery panel: {viewer.name}, " + (viewer.GetComponentsInChildren<Button>()[0].interactable ? "unlocked" : "locked"));
}

Button[] lakeButtons = panel.LayoutGroup.transform.GetChild(0).GetComponentsInChildren<Button>();
lakeButtons[0].onClick.Invoke();
Console.WriteLine($"Image viewer: image {lake.images.IndexOf(panel.imageViewer.sprite) + 1} of {lake.images.Count}");
panel.prevButton.onClick.Invoke();
Console.WriteLine($"Image viewer, previous: image {lake.images.IndexOf(panel.imageViewer.sprite) + 1} of {lake.images.Count}");
panel.closeButton.onClick.Invoke();

lakeButtons[1].onClick.Invoke();
PlayerLoop.RunFrame();
Console.WriteLine($"Replay: scene {SceneManager.GetActiveScene().name}, conversation \"{DialogueManager.lastConversationStarted}\", gallery panel shown: {panel.gameObject.activeSelf}");

DialogueLua.SetVariable("Minutes", 1150);
PlayerLoop.RunFrame();
GameObject clock = GameObject.Find("Clock");
string timeOfDay = new[] { "evening2night", "afternoon2evening", "morning2afternoon", "night2morning" }.FirstOrDefault(clock.GetComponent<Animator>().GetBool);
Console.WriteLine($"Clock: {clock.transform.Find("Hours").GetComponent<TextMeshProUGUI>().text}, {timeOfDay}");

CharacterPanelManager handbook = Scenes.handbookButton;
handbook.GetComponent<Button>().onClick.Invoke();
Transform row = handbook.handbook.transform.Find("Page 5/Portraits Row");
Console.WriteLine("Handbook: " + string.Join(", ", row.Cast<Transform>().Select(t => t.GetComponent<CargarPortraits>().actorName)));
row.GetChild(2).GetComponent<CargarPortraits>().LoadInfo();
Console.WriteLine($"Handbook entry: {handbook.actorName.text}: {handbook.actorDesc.text}");
handbook.GetComponent<Button>().onClick.Invoke();
PlayerLoop.RunFrame();
Console.WriteLine($"Handbook closed: {row.childCount} entries, day plan enabled: {handbook.dayplanButton.GetComponent<Button>().interactable}");

GameObject.Find("Name Input").GetComponent<SaveNewValeu>().OnInputFieldValueChanged("Sam");
Console.WriteLine("Player name: " + DialogueLua.GetActorField("Player", "Display Name").asString);

GameObject dialogueUI = GameObject.Find("Dialogue UI");
DialogueManager.currentConversationState.subtitle.formattedText.text = "*sighs* Hello Max (quietly)";
dialogueUI.GetComponent<SpecialText>().SpecialTextCheck();
Console.WriteLine("Subtitle: " + DialogueManager.currentConversationState.subtitle.formattedText.text);

Response[] responses = { new Response(), new Response(), new Response() };
Response[] menu = (Response[])responses.Clone();
dialogueUI.SendMessage("OnConversationResponseMenu", menu);
Transform menuPanel = dialogueUI.transform.Find("Response Menu");
menuPanel.GetChild(1).GetComponent<Button>().interactable = false;
menuPanel.gameObject.SetActive(true);
Console.WriteLine("Response menu: " + string.Join(", ", menu.Select(r => "response " + (Array.IndexOf(responses, r) + 1))));
Console.WriteLine("Response buttons: " + string.Join(", ", menuPanel.Cast<Transform>().Select(b => b.GetComponentInChildren<TextMeshProUGUI>().text)));

SlotManager slots = GameObject.Find("Save Menu").GetComponent<SlotManager>();
slots.Initialize(Enumerable.Range(1, 10).Select(i => new SlotData(i % 3 == 0 ? "" : "Day " + i, null, "2026-12-13")).ToList(), index => Console.WriteLine("Slot chosen: " + index));
Console.WriteLine("Save slots: " + string.Join(", ", slots.slotParent.Cast<Transform>().Select(s => s.GetComponentInChildren<Text>().text)));
slots.slotParent.GetChild(1).GetComponent<Button>().onClick.Invoke();

GameObject.Find("Back To Gallery").GetComponent<Button>().onClick.Invoke();
Console.WriteLine($"Back to gallery: scene {SceneManager.GetActiveScene().name}, conversation active: {DialogueManager.isConversationActive}");
Host.RunFramesUntil(() => discord.activity != null);
Application.Quit();
Console.WriteLine("Quit: Discord showed " + discord.activity?["details"]);
