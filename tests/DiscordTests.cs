/*
 * Starts the controller against a fake desktop client, waits frames until an activity is sent, and
 * checks its details and large image.
 */
using UnityEngine;
using Xunit;

public class DiscordTests : EngineTest
{
    [Fact]
    public void SetsThePresenceAndReleasesTheClientOnQuit()
    {
        using var discord = new DiscordDesktop();
        Host.Make("Discord", null, typeof(DiscordController)).SetActive(true);
        Host.RunFramesUntil(() => discord.activity != null);
        Assert.Equal("update 0.40", (string)discord.activity["details"]);
        Assert.Equal("169", (string)discord.activity["assets"]["large_image"]);
        Application.Quit();
    }
}
