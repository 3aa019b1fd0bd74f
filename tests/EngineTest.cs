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
}
