using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-ins hold static state (scene, time, prefs), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test its own data folder and the console's output.
/// </summary>
public abstract class EngineTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Application.dataPath = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Worlds"));
        Console.SetOut(output);
    }

    protected string Log => output.ToString();

    protected static string Worlds(string file) => Path.Combine(Application.dataPath, "Worlds", file);

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Application.dataPath, true);
    }
}
