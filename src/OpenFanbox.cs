/*
 * Two button handlers that each open a fixed external web page in the browser.
 */
using UnityEngine;

public class OpenFanbox : MonoBehaviour
{
    public void OpenWebsite()
    {
        Application.OpenURL("http://studio.fanbox.example");
    }
    public void OpenDiscord()
    {
        Application.OpenURL("https://chat.example/invite");
    }
}
