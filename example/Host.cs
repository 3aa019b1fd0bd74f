using System;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// The engine's part in loading a scene: it creates the scene's objects and sets their serialized
/// fields as the scene file would. A root stays inactive until the host activates it, which sends
/// Awake and OnEnable down its hierarchy once everything is wired.
/// </summary>
public static class Host
{
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        gameObject.transform.SetParent(parent);
        foreach (Type component in components)
        {
            gameObject.AddComponent(component);
        }
        gameObject.SetActive(parent != null);
        return gameObject;
    }

    /// <summary>
    /// Runs frames, about 20 a second, until the condition holds or five seconds have passed; for
    /// what comes from outside the frame loop, such as the Discord client's connection.
    /// </summary>
    public static void RunFramesUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 100 && !done(); frame++)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(50);
        }
    }

    /// <summary>
    /// Sets a serialized field, private ones too.
    /// </summary>
    public static T Wire<T>(this T component, string field, object value) where T : Component
    {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }
}
