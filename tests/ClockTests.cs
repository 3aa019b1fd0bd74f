/*
 * Loads the clock prefab, writes the dialogue variable Minutes and runs frames, then checks the
 * hours label, the time-of-day animator flags and the frame rate the controller sets. Each test
 * clears Controller.Instance first so that the clock it loads becomes the one instance.
 */
using PixelCrushers.DialogueSystem;
using TMPro;
using UnityEngine;
using Xunit;

public class ClockTests : EngineTest
{
    private static (Controller, TextMeshProUGUI, Animator) MakeClock()
    {
        GameObject clock = Scenes.LoadClock();
        return (clock.GetComponent<Controller>(), clock.transform.Find("Hours").GetComponent<TextMeshProUGUI>(), clock.GetComponent<Animator>());
    }

    [Fact]
    public void ShowsMinutesAsHoursAndSetsTheTimeOfDay()
    {
        Controller.Instance = null;
        var (_, hours, animator) = MakeClock();
        // 1150 minutes is 19 hours and 10 minutes, shown as "19:10", and it falls in the
        // afternoon-to-evening band.
        DialogueLua.SetVariable("Minutes", 1150);
        PlayerLoop.RunFrame();
        Assert.Equal("19:10", hours.text);
        Assert.True(animator.GetBool("afternoon2evening"));
        Assert.False(animator.GetBool("evening2night"));
        // The afternoon-to-evening transition uses the trigger; the same band must not set it again.
        animator.ResetTrigger("afternoon2evening");
        PlayerLoop.RunFrame();
        Assert.False(animator.GetBool("afternoon2evening"));
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void PadsEarlyHoursWithNoTriggerAndKeepsOneInstance()
    {
        Controller.Instance = null;
        var (first, hours, animator) = MakeClock();
        var (second, _, _) = MakeClock();
        // 65 minutes is 1 hour and 5 minutes, and both fields are padded to two digits.
        DialogueLua.SetVariable("Minutes", 65);
        PlayerLoop.RunFrame();
        Assert.Equal("01:05", hours.text);
        Assert.False(animator.GetBool("night2morning"));
        Assert.Same(first, Controller.Instance);
        // Unity's overloaded == reports the destroyed duplicate as null.
        Assert.True(second == null);
    }
}
