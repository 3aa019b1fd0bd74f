/*
 * Connects a Discord Rich Presence client at startup and sets a fixed status with images and text.
 * It then pumps the client's queued events each frame and disposes the client when the application
 * quits.
 */
using UnityEngine;
using DiscordRPC;
using Debug = UnityEngine.Debug;

public class DiscordController : MonoBehaviour {
    private DiscordRpcClient client;

    void Start() {
        client = new DiscordRpcClient("YOUR_DISCORD_APPLICATION_ID");
        client.Initialize();
        
        client.SetPresence(new RichPresence() {
            Details = "update 0.40",
            State = "",
            Assets = new DiscordRPC.Assets() {
                LargeImageKey = "169",
                LargeImageText = "update 0.40",
                SmallImageKey = "07107",
                SmallImageText = ""
            }
        });
    }

    void Update() {
        // Invoke handles messages received from Discord on this thread.
        client.Invoke();
    }

    private void OnApplicationQuit()
    {
        client.Dispose();
    }
}
