// Stand-ins for the UI packages the scripts use: TextMeshPro's TextMeshProUGUI, the UI particle
// package's ParticleImage, and the namespaces the scripts import without using anything from them
// (the text animation package's Febucci.UI, UnityEngine.Rendering and the Dialogue System's UnityGUI).
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}

namespace AssetKits.ParticleImage
{
    public class ParticleImage : MonoBehaviour
    {
        public bool isPlaying = true;

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace Febucci.UI
{
    internal static class Unused
    {
    }
}

namespace UnityEngine.Rendering
{
    internal static class Unused
    {
    }
}

namespace PixelCrushers.DialogueSystem.UnityGUI
{
    internal static class Unused
    {
    }
}
