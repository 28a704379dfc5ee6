using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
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

    protected static readonly string[] Biomas = Program.Mapas.Take(6).ToArray();

    // Every painted cell of the named tilemaps, with its tile.
    protected static HashSet<string> Tiles(IEnumerable<string> mapas)
    {
        return mapas.SelectMany(m => GameObject.Find(m).GetComponent<Tilemap>().cells.Select(c => m + c.Key + c.Value.name)).ToHashSet();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Application.dataPath, true);
    }
}
