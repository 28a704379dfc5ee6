/*
 * Builds the main menu with Program.EscenaMainMenu, advances it with Engine.RunFrames and checks
 * what the scene shows, finding objects by name. The tests cover the world list, a saved world
 * chosen from that list, the dropdown sample, the idle figures, the cursor, the typed title and
 * the sword animation. Entradas reads the WorldList children by index, and Texto takes the text
 * component under a named object.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    static TextMeshProUGUI Texto(string objeto) => GameObject.Find(objeto).GetComponentInChildren<TextMeshProUGUI>();

    static GameObject[] Entradas()
    {
        Transform lista = GameObject.Find("WorldList").transform;
        return Enumerable.Range(0, lista.childCount).Select(i => lista.GetChild(i).gameObject).ToArray();
    }

    [Fact]
    public void WorldListHasOneEntryPerBinFile()
    {
        // The two .bin names differ in the case of their extension, and the .json and .txt files
        // sit beside them.
        foreach (string archivo in new[] { "alto.bin", "BAJO.BIN", "alto.json", "notas.txt" })
        {
            File.WriteAllText(Worlds(archivo), "");
        }
        Program.EscenaMainMenu();
        Engine.RunFrames(1);

        // An ordinal sort puts "BAJO" before "alto" because 'B' (66) is below 'a' (97), so the
        // expected array fixes that order.
        Assert.Equal(new[] { "BAJO", "alto" }, Entradas().Select(e => e.name).OrderBy(n => n, System.StringComparer.Ordinal));
        Assert.All(Entradas(), e => Assert.Equal(e.name, e.GetComponentInChildren<TextMeshProUGUI>().text));
    }

    [Fact]
    public void ChosenWorldIsLoadedByTheNextGame()
    {
        // The first game runs with Loading "false" and writes the world "elegido", whose painted
        // tiles are kept for the final comparison.
        PlayerPrefs.SetString("MapName", "elegido");
        PlayerPrefs.SetString("Loading", "false");
        Program.EscenaGame(1, 3);
        Engine.RunFrames(1);
        HashSet<string> guardado = Tiles(Biomas);
        // The name is changed so that SelectWorld(true) must write it back from the entry.
        PlayerPrefs.SetString("MapName", "otro");

        Program.EscenaMainMenu();
        Engine.RunFrames(1);
        // Single fails unless the folder holds exactly one .bin file, so the list has one entry.
        WorldReaderButton boton = Entradas().Single().GetComponent<WorldReaderButton>();
        boton.SelectWorld(false);
        Assert.Equal(("otro", "false"), (PlayerPrefs.GetString("MapName"), PlayerPrefs.GetString("Loading")));
        boton.SelectWorld(true);
        Assert.Equal(("elegido", "true"), (PlayerPrefs.GetString("MapName"), PlayerPrefs.GetString("Loading")));

        // Seed 4 differs from the seed of 3 used before, so identical tiles show that they came
        // from the file.
        LazyFloodFill mundo = Program.EscenaGame(1, 4);
        Engine.RunFrames(1);
        Assert.True(mundo.LoadMap);
        Assert.True(guardado.SetEquals(Tiles(Biomas)));
        // Loading adds no file: only the world written by the first game remains.
        Assert.Single(Directory.GetFiles(Path.Combine(Application.dataPath, "Worlds")));
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrTheError()
    {
        Program.EscenaMainMenu();
        DropdownSample muestra = GameObject.Find("DropdownSample").GetComponent<DropdownSample>();
        GameObject.Find("Dropdown").GetComponent<TMP_Dropdown>().value = 1;
        GameObject.Find("DropdownPlaceholder").GetComponent<TMP_Dropdown>().value = 0;
        muestra.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 0", Texto("DropdownSample").text);

        // With -1 in the placeholder dropdown, the text switches to the error message.
        GameObject.Find("DropdownPlaceholder").GetComponent<TMP_Dropdown>().value = -1;
        muestra.OnButtonClick();
        Assert.Equal("Error: Please make a selection", Texto("DropdownSample").text);
    }

    [Fact]
    public void IdleFiguresStandOnWholePositionsAndTheCursorShows()
    {
        // The cursor is hidden first, so the final check shows that the menu turns it back on.
        Cursor.visible = false;
        Program.EscenaMainMenu();
        Engine.RunFrames(1);

        Assert.All(Enumerable.Range(0, 3).Select(i => GameObject.Find("Idle" + i).transform.position), p =>
        {
            Assert.Equal((float)Mathf.RoundToInt(p.x), p.x);
            Assert.Equal((float)Mathf.RoundToInt(p.y), p.y);
            Assert.InRange(p.x, -10, 9);
            Assert.InRange(p.y, -10, 9);
        });
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void TitleTypesItselfInOverASecond()
    {
        Program.EscenaMainMenu();
        Engine.RunFrames(26);
        string mitad = Texto("Title").text;
        // xUnit's StartsWith takes the prefix first, so mitad must be the start of the
        // 25-character line.
        Assert.StartsWith(mitad, "maybe you're not immortal");
        Assert.InRange(mitad.Length, 8, 17);

        Engine.RunFrames(30);
        Assert.Equal("maybe you're not immortal", Texto("Title").text);
    }

    [Fact]
    public void SwordWindFiresEveryTwoToFiveSeconds()
    {
        Program.EscenaMainMenu();
        // After 99 frames no trigger is logged; after 160 more frames, 259 in all, one must be.
        Engine.RunFrames(99);
        Assert.DoesNotContain("trigger wind", Log);

        Engine.RunFrames(160);
        Assert.Contains("Animator Sword: trigger wind", Log);
    }
}
