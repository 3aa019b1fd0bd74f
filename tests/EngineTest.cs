using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty world, as a fresh start of the program would.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        PlayerLoop.Reset();
    }

    /// <summary>
    /// What the action prints to the console.
    /// </summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
