/*
 * Exposes game checks and actions to Dialogue System Lua: OnEnable registers public methods of
 * this instance under their C# names, and OnDisable unregisters them. The functions look for a
 * named scene object, reject unsuitable player names, start gameplay music through MusicManager
 * and read the passedJobInterview variable.
 */
using System;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.MenuSystem; // Necesario para usar MusicManager
using UnityEngine.SceneManagement; // Asegúrate de incluir esta directiva al principio

public class MyLuaFunctions : MonoBehaviour
{
    [SerializeField]private MusicManager musicManager; // Referencia al script MusicManager

    void OnEnable()
    {
        // The lambda only selects the method, and its empty-string argument is never used.
        Lua.RegisterFunction(
            nameof(GameObjectExists),
            this,
            SymbolExtensions.GetMethodInfo(() => GameObjectExists(string.Empty))
        );
        Lua.RegisterFunction(
            nameof(NameChecker),
            this,
            SymbolExtensions.GetMethodInfo(() => NameChecker(string.Empty))
        );
        Lua.RegisterFunction(
            nameof(PlayMusic),
            this,
            SymbolExtensions.GetMethodInfo(() => PlayMusic(string.Empty))
        );
        Lua.RegisterFunction(
            nameof(SkipIntro),
            this,
            SymbolExtensions.GetMethodInfo(() => SkipIntro())
        );
    }

    void OnDisable()
    {
        Lua.UnregisterFunction(nameof(GameObjectExists));
        Lua.UnregisterFunction(nameof(NameChecker));
        Lua.UnregisterFunction(nameof(PlayMusic));
    }

    public bool GameObjectExists(string name)
    {
        return GameObject.Find(name) != null;
    }

    public bool NameChecker(string s)
    {
        // Returns true to reject a name and false to accept it.
        if (string.IsNullOrEmpty(s) || string.IsNullOrWhiteSpace(s))
        {
            return true;
        }
        // Accepted lengths are 3 to 8, so "Al" and "Alexander" return true, while "Alex" goes on
        // to the character checks.
        if (s.Length <= 2 || s.Length >= 9)
        {
            return true;
        }
        foreach (char c in s)
        {
            if (Char.IsDigit(c) || Char.IsSymbol(c) || Char.IsPunctuation(c))
            {
                return true;
            }
        }
        if (s.Contains(" "))
        {
            return true;
        }
        return false;
    }

    // Reproduce la canción en gameplay pasando el número en string
    public void PlayMusic(string songNumber)
    {
        // Lua passes the number as text, and int.Parse throws on non-numeric input such as "two".
        int number = int.Parse(songNumber);
        musicManager.PlayGameplayMusic(number);
        Debug.Log("Reproduciendo canción " + number);
    }

    public bool SkipIntro()
    {
        return DialogueLua.GetVariable("passedJobInterview", true);
    }
}
