using UnityEngine;

[System.Serializable]
public class SlotData
{
    public string saveName;        // Nombre de la partida
    public Texture2D screenshot;   // Captura de pantalla (o null)
    public string gameVersion;     // Versión del juego
    public string saveDate;        // Fecha de guardado

    /// <summary>
    /// The game version is always taken from the running build, not from a parameter.
    /// </summary>
    public SlotData(string saveName, Texture2D screenshot, string saveDate)
    {
        this.saveName = saveName;
        this.screenshot = screenshot;
        this.gameVersion = Application.version;
        this.saveDate = saveDate;
    }
}
