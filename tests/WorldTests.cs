/*
 * Plays the Game scene through Jugar, which sets the MapName and Loading prefs, builds the scene
 * and runs one frame. The tests check the saved .bin file, the painted tilemaps and the spawned
 * objects. They compare tile sets from Tiles across seeds and loads, and check which player writes
 * the .json settings file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests : EngineTest
{
    static LazyFloodFill Jugar(string mapName, string loading, int playerId, int seed)
    {
        PlayerPrefs.SetString("MapName", mapName);
        PlayerPrefs.SetString("Loading", loading);
        LazyFloodFill mundo = Program.EscenaGame(playerId, seed);
        Engine.RunFrames(1);
        return mundo;
    }

    [Fact]
    public void NewWorldIsWrittenPaintedBakedAndSpawned()
    {
        LazyFloodFill mundo = Jugar("nuevo", "false", 1, 7);

        Assert.Equal(400, mundo.size);
        byte[] mapa = File.ReadAllBytes(Worlds("nuevo.bin"));
        // A gzip stream starts with the bytes 0x1f and 0x8b.
        Assert.Equal(new byte[] { 0x1f, 0x8b }, mapa.Take(2));
        Assert.All(new[] { "WaterMap", "Nature", "NatureNotColliderUp" }, m => Assert.NotEmpty(GameObject.Find(m).GetComponent<Tilemap>().cells));
        // The six biome maps together must paint more than 400 × 400 = 160,000 cells.
        Assert.True(Tiles(Biomas).Count > 400 * 400);
        Assert.Contains("NavMeshSurface NavMesh: navigation baked", Log);
        Transform[] arboles = Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == "Tree(Clone)").ToArray();
        Assert.Equal(5, arboles.Length);
        Assert.All(arboles, t => Assert.InRange(t.position.x, 0, 49));
        Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "Rock(Clone)"));

        // Held open by a reader, the old map cannot be rewritten, and it is not loaded in its place.
        using (File.OpenRead(Worlds("nuevo.bin")))
        {
            Jugar("nuevo", "false", 1, 8);
        }
        Assert.Contains("Error al comprimir y escribir en el archivo", Log);
        // After the failed write, the biome tilemaps hold no painted cells.
        Assert.Empty(Tiles(Biomas));
    }

    [Fact]
    public void SameSeedGivesSameTilesAndSavedWorldLoadsFromItsFile()
    {
        Jugar("semilla", "false", 1, 7);
        HashSet<string> primero = Tiles(Program.Mapas), biomas = Tiles(Biomas);
        // The same seed must reproduce every tilemap, not only the six biome maps.
        Jugar("semilla", "false", 1, 7);
        Assert.True(primero.SetEquals(Tiles(Program.Mapas)));

        Jugar("otra", "false", 1, 8);
        Assert.False(biomas.SetEquals(Tiles(Biomas)));

        // A load leaves the file's write time unchanged, so the file is not rewritten.
        DateTime escrito = File.GetLastWriteTimeUtc(Worlds("semilla.bin"));
        LazyFloodFill cargado = Jugar("semilla", "true", 1, 8);
        Assert.True(cargado.LoadMap);
        Assert.True(biomas.SetEquals(Tiles(Biomas)));
        Assert.Equal(escrito, File.GetLastWriteTimeUtc(Worlds("semilla.bin")));
        // After a load, Loading is set back to "false".
        Assert.Equal("false", PlayerPrefs.GetString("Loading"));
    }

    [Fact]
    public void LoadWithNoFileGeneratesOne()
    {
        LazyFloodFill mundo = Jugar("perdido", "true", 1, 3);

        Assert.False(mundo.LoadMap);
        Assert.True(File.Exists(Worlds("perdido.bin")));
        Assert.NotEmpty(Tiles(Biomas));
    }

    [Fact]
    public void SettingsFileFromAnotherPlayerIsReadByPlayerOne()
    {
        // Player 2 writes the settings file, with size, name and seed all stored as strings.
        Jugar("compartido", "false", 2, 5);
        var ajustes = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Worlds("compartido.json")));
        Assert.Equal(new Dictionary<string, string> { ["size"] = "400", ["wrldName"] = "compartido", ["seed"] = "5" }, ajustes);

        // No frame is run here: reading the settings for "compartido", still the MapName, already
        // sets seed 5 in place of 9.
        LazyFloodFill lector = Program.EscenaGame(1, 9);
        Assert.Equal(5, lector.seed);
        Assert.Equal(400, lector.size);

        Jugar("propio", "false", 1, 5);
        // Player 1 writes no settings file.
        Assert.False(File.Exists(Worlds("propio.json")));
    }
}
