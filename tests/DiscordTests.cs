using System.Threading;
using UnityEngine;
using Xunit;

public class DiscordTests : EngineTest
{
    [Fact]
    public void SetsThePresenceAndReleasesTheClientOnQuit()
    {
        using var discord = new DiscordDesktop();
        Host.Make("Discord", null, typeof(DiscordController)).SetActive(true);
        for (int frame = 0; frame < 100 && discord.activity == null; frame++)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(50);
        }
        Assert.Equal("update 0.40", (string)discord.activity["details"]);
        Assert.Equal("169", (string)discord.activity["assets"]["large_image"]);
        Application.Quit();
    }
}
