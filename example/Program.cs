// The start: does the engine's part for the game's scripts and no more. Each scene is built in code
// as its scene file would be (objects built inactive, their fields set, then activated), frames run,
// what a user presses is pressed, and what each job did is printed. Blank named tiles stand in for art.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Mirror;
using NavMeshPlus.Components;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

/// <summary>
/// Builds the Game and MainMenu scenes in code and drives them from Main, printing what the scripts
/// did after each step. Each builder makes root objects inactive with Objeto, fills component
/// fields with Campo or plain assignment, and activates the root last, so every Awake already sees
/// its fields set. SceneManager.LoadScene must come first in a builder, because it clears every
/// object, pending Invoke and coroutine. State passes between steps only through the static Engine,
/// Input, Cursor, Time and PlayerPrefs, so each step depends on the ones Main ran before it.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each name is both a Tilemap field that Mundo sets on LazyFloodFill by reflection and the
    /// name of the child object holding that Tilemap, which ImprimirMundo finds again with
    /// GameObject.Find; a name the component lacks makes Campo throw.
    /// </summary>
    public static readonly string[] Mapas = { "SwampMap", "PlainMap", "DesertMap", "DarkPlainsMap", "SnowMap", "WaterMap", "Nature", "NatureNotCollider", "NatureNotColliderUp" };

    public static void Main(string[] args)
    {
        Console.WriteLine("== Scene Game");
        LazyFloodFill mundo = EscenaGame(1, 2024);
        // Awake already ran when the scene was activated; this frame runs each Start and the first
        // Update.
        Engine.RunFrames(1);
        ImprimirMundo(mundo);
        // Directory.GetFiles throws DirectoryNotFoundException when the Worlds folder under
        // Application.dataPath does not exist.
        Console.WriteLine("files in Worlds: " + string.Join(", ", Directory.GetFiles(Path.Combine(Application.dataPath, "Worlds")).Select(Path.GetFileName)));
        Console.WriteLine($"spawned: {Contar("Tree(Clone)")} trees, {Contar("Rock(Clone)")} rocks");

        GameObject jugador = GameObject.Find("LocalGamePlayer");
        Camera cam = jugador.GetComponentInChildren<Camera>();
        Transform puntero = GameObject.Find("Arrow").transform;
        // With the camera still at (0, 0, -10) and orthographicSize 5, one pixel is 10 / 1080
        // units, so (1500, 540) maps to (5, 0, -10) and (300, 900) to about (-6.11, 3.33, -10);
        // one frame then lets Update react to each position.
        foreach (Vector3 raton in new[] { new Vector3(1500, 540), new Vector3(300, 900) })
        {
            Input.mousePosition = raton;
            Engine.RunFrames(1);
            Console.WriteLine($"mouse at {cam.ScreenToWorldPoint(raton)}: pointer at {puntero.position}, rotation {puntero.rotation}, cursor visible: {Cursor.visible}");
        }
        Engine.DrawGizmos();

        // TagSpawn is called directly, and a frame runs before the label is read so its Start and
        // Update have run; GameObject.Find returns the first active object named Canvas.
        jugador.GetComponent<NameTag>().TagSpawn();
        Engine.RunFrames(1);
        TextMeshProUGUI etiqueta = GameObject.Find("Canvas").GetComponentInChildren<TextMeshProUGUI>();
        Console.WriteLine($"name tag '{etiqueta.text}' at {etiqueta.rectTransform.position}");

        LifeManager vida = jugador.GetComponent<LifeManager>();
        // At life 0 with the model still active, LifeManager's next Update hides the model and
        // arrow, disables movement and instantiates the respawn panel under the first Canvas
        // found.
        vida.life = 0;
        Engine.RunFrames(1);
        ImprimirJugador("hit", vida);
        // Only the clone's root is renamed RespawnPanel(Clone), so its child keeps the name
        // RespawnButton; the original button under the inactive prefab holder is skipped by Find.
        GameObject.Find("RespawnButton").GetComponent<Respawn>().respawnButtonClick();
        // No frame runs after the click, so this line shows only what the click handler itself
        // changed.
        ImprimirJugador("respawn clicked", vida);

        Console.WriteLine("== Scene MainMenu");
        // Loading MainMenu clears every Game object, so later Find calls cannot return the player
        // or its panel.
        EscenaMainMenu();
        Engine.RunFrames(1);
        Console.WriteLine("idle figures at " + string.Join(", ", Enumerable.Range(0, 3).Select(i => GameObject.Find("Idle" + i).transform.position)) + ", cursor visible: " + Cursor.visible);
        Transform lista = GameObject.Find("WorldList").transform;
        for (int i = 0; i < lista.childCount; i++)
        {
            Console.WriteLine("saved world: " + lista.GetChild(i).gameObject.GetComponentInChildren<TextMeshProUGUI>().text);
        }
        lista.GetChild(0).GetComponent<WorldReaderButton>().SelectWorld(true);
        // GetString returns an empty string for a key never set; PlayerPrefs keeps saved keys in a
        // file, so values can come from an earlier run.
        Console.WriteLine($"chosen: MapName {PlayerPrefs.GetString("MapName")}, Loading {PlayerPrefs.GetString("Loading")}");

        GameObject muestra = GameObject.Find("DropdownSample");
        muestra.GetComponentInChildren<TMP_Dropdown>().value = 1;
        GameObject.Find("DropdownPlaceholder").GetComponent<TMP_Dropdown>().value = 2;
        muestra.GetComponent<DropdownSample>().OnButtonClick();
        Console.WriteLine("dropdown sample: " + muestra.GetComponentInChildren<TextMeshProUGUI>().text);
        // The value -1 on the placeholder dropdown is the second case passed to OnButtonClick.
        GameObject.Find("DropdownPlaceholder").GetComponent<TMP_Dropdown>().value = -1;
        muestra.GetComponent<DropdownSample>().OnButtonClick();
        Console.WriteLine("dropdown sample: " + muestra.GetComponentInChildren<TextMeshProUGUI>().text);

        TextMeshProUGUI titulo = GameObject.Find("Title").GetComponent<TextMeshProUGUI>();
        // Each frame adds Time.deltaTime, 0.02 s, to Time.time, which LoadScene does not reset:
        // after the six earlier frames plus these 25 it reads about 0.62 s, and after 300 more
        // about 6.62 s.
        Engine.RunFrames(25);
        Console.WriteLine($"after {Time.time:0.00} s the title reads '{titulo.text}'");
        Engine.RunFrames(300);
        Console.WriteLine($"after {Time.time:0.00} s the title reads '{titulo.text}'");

        Console.WriteLine("== Scene Game again");
        // PlayerPrefs still holds whatever the menu step stored, so this second build can load
        // differently from the first.
        mundo = EscenaGame(1, 2024);
        Engine.RunFrames(1);
        ImprimirMundo(mundo);

        // Restart runs only when the program is started with the argument restart.
        if (args.Contains("restart"))
        {
            Console.WriteLine("== Restart");
            new GameObject("Restart").AddComponent<RestartApplication>().Restart();
        }
    }

    static void ImprimirMundo(LazyFloodFill mundo)
    {
        // worldName is private, so it is read by reflection; GetField returns null if
        // LazyFloodFill has no such instance field, and GetValue then throws.
        Console.WriteLine($"world {typeof(LazyFloodFill).GetField("worldName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mundo)}, seed {mundo.seed}, size {mundo.size}, loaded from file: {mundo.LoadMap}");
        Console.WriteLine("tiles: " + string.Join(", ", Mapas.Select(m => m + " " + GameObject.Find(m).GetComponent<Tilemap>().cells.Count)));
    }

    static void ImprimirJugador(string momento, LifeManager vida)
    {
        Console.WriteLine($"{momento}: life {vida.life}, at {vida.transform.position}, model shown: {GameObject.Find("Model") != null}, "
            + $"arrow shown: {GameObject.Find("Arrow") != null}, moving: {vida.GetComponent<PlayerMovementController>().enabled}, "
            + $"respawn panel open: {GameObject.Find("RespawnPanel(Clone)") != null}");
    }

    /// <summary>
    /// FindObjectsOfType keeps only objects active in the hierarchy, so prefab originals under an
    /// inactive holder are never counted; names must match exactly.
    /// </summary>
    static int Contar(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);

    // An object as the engine holds it while loading a scene: a root is inactive until SetActive(true).
    public static GameObject Objeto(string name, GameObject parent = null)
    {
        // A root starts inactive; a child is marked active but stays inactive in the hierarchy
        // until its root is activated, so components added meanwhile get no Awake yet.
        var objeto = new GameObject(name);
        objeto.SetActive(parent != null);
        objeto.transform.SetParent(parent?.transform);
        return objeto;
    }

    // A prefab: an asset outside the running scene, kept here under an inactive holder.
    static GameObject Prefab(string name) => Objeto(name, Objeto("Prefabs"));

    // Sets a field, private serialized ones too, as the engine fills a component from its scene file.
    public static T Campo<T>(T component, string field, object value) where T : Component
    {
        // GetField looks on the component's runtime type, so a private field declared on a base
        // class is not found; the component is returned so calls can nest to set several fields.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }

    static TextMeshProUGUI Texto(GameObject objeto)
    {
        // The RectTransform replaces the object's Transform, so TextMeshProUGUI.rectTransform, a
        // cast of transform, is not null.
        objeto.AddComponent<RectTransform>();
        return objeto.AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Names run from name0 to name(count - 1), e.g. Tiles("border", 7) gives border0 through
    /// border6.
    /// </summary>
    static TileBase[] Tiles(string name, int count) => Enumerable.Range(0, count).Select(i => new TileBase { name = name + i }).ToArray();

    public static LazyFloodFill EscenaGame(int playerId, int seed)
    {
        SceneManager.LoadScene("Game");
        Jugador(playerId, "Player" + playerId, true);
        Lienzo();
        return Mundo(seed);
    }

    public static Canvas Lienzo()
    {
        // LifeManager puts its respawn panel under the first active Canvas, so the Game scene
        // needs this one.
        GameObject objeto = Objeto("Canvas");
        objeto.AddComponent<RectTransform>();
        Canvas canvas = objeto.AddComponent<Canvas>();
        objeto.SetActive(true);
        return canvas;
    }

    public static GameObject Jugador(int id, string nombre, bool local)
    {
        GameObject jugador = Objeto(local ? "LocalGamePlayer" : "GamePlayer");
        GameObject modelo = Objeto("Model", jugador), flecha = Objeto("Arrow", jugador), camaras = Objeto("CameraHolder", jugador);
        GameObject ancla = Objeto("Target", jugador);
        // Positions are set as world positions: the name-tag anchor 1.5 above the origin and the
        // camera 10 back along z.
        ancla.transform.position = new Vector3(0, 1.5f);
        GameObject camara = Objeto("Camera", camaras);
        camara.transform.position = new Vector3(0, 0, -10);

        PlayerObjectController control = jugador.AddComponent<PlayerObjectController>();
        control.PlayerIDNumber = id;
        control.PlayerName = nombre;
        PlayerRotationController rotacion = Campo(jugador.AddComponent<PlayerRotationController>(), "pointer", flecha);
        rotacion.playerCam = camara.AddComponent<Camera>();
        NameTag tag = jugador.AddComponent<NameTag>();
        tag.targetObject = ancla.transform;
        tag.cameraHolder = camaras;
        // Prefabs stay inactive, so the name text and respawn panel wake only in their clones.
        tag.textPrefab = Prefab("NameText");
        Texto(tag.textPrefab);
        GameObject panel = Prefab("RespawnPanel");
        panel.AddComponent<RectTransform>();
        Objeto("RespawnButton", panel).AddComponent<Respawn>();
        // model, arrow and respawnPanel are private serialized fields, hence Campo; nesting sets
        // all three on the one LifeManager.
        Campo(Campo(Campo(jugador.AddComponent<LifeManager>(), "model", modelo), "arrow", flecha), "respawnPanel", panel);
        jugador.AddComponent<PlayerMovementController>();
        // Ownership is set on every NetworkBehaviour before the player is activated, so each Awake
        // already sees whether it is local.
        foreach (NetworkBehaviour red in jugador.GetComponents<NetworkBehaviour>())
        {
            red.isOwned = red.isLocalPlayer = local;
        }
        jugador.SetActive(true);
        return jugador;
    }

    static LazyFloodFill Mundo(int seed)
    {
        GameObject spawns = Objeto("SpawnManager");
        // Two SpawnManagers share one object: 5 trees and 3 rocks, each at whole coordinates from
        // 0 to 49 when SpawnObjects runs.
        Campo(Campo(Campo(spawns.AddComponent<SpawnManager>(), "prefab", Prefab("Tree")), "amount", 5), "range", 50);
        Campo(Campo(Campo(spawns.AddComponent<SpawnManager>(), "prefab", Prefab("Rock")), "amount", 3), "range", 50);
        // SpawnManager and the player are awake before World is activated, so LazyFloodFill's
        // Awake finds them in the scene.
        spawns.SetActive(true);

        GameObject objeto = Objeto("World");
        LazyFloodFill mundo = objeto.AddComponent<LazyFloodFill>();
        foreach (string mapa in Mapas)
        {
            // Each Tilemap child is created under the still inactive World and stored in the
            // LazyFloodFill field of the same name.
            Campo(mundo, mapa, Objeto(mapa, objeto).AddComponent<Tilemap>());
        }
        mundo.bordes = Tiles("border", 7);
        mundo.nature = Tiles("nature", 8);
        mundo.snowTreeAndRocks = Tiles("snowTree", 8);
        mundo.plainTreeAndRocks = Tiles("plainTree", 5);
        mundo.driedTreeAndRocks = Tiles("driedTree", 7);
        Campo(mundo, "indiceDeProb", 3);
        mundo.seed = seed;
        GameObject malla = Objeto("NavMesh", objeto);
        NavMeshBaker horneador = malla.AddComponent<NavMeshBaker>();
        Campo(horneador, "surface", malla.AddComponent<NavMeshSurface>());
        mundo.meshBakers = new[] { horneador };
        // World goes last, so its Awake runs with every tilemap, tile array, seed and baker set.
        objeto.SetActive(true);
        return mundo;
    }

    public static void EscenaMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
        GameObject figuras = Objeto("IdleSpawn");
        // Three figures Idle0 to Idle2 are built as children and passed as the private Idle array.
        Campo(figuras.AddComponent<RandomIdleSpawn>(), "Idle", Enumerable.Range(0, 3).Select(i => Objeto("Idle" + i, figuras)).ToArray());
        figuras.SetActive(true);

        GameObject lobby = Objeto("LobbyController");
        lobby.AddComponent<WorldSettingManager>();
        lobby.SetActive(true);
        GameObject entrada = Prefab("WorldEntry");
        entrada.AddComponent<WorldReaderButton>();
        Texto(Objeto("Label", entrada));
        GameObject lista = Objeto("WorldList");
        WorldReader lector = lista.AddComponent<WorldReader>();
        // The WorldEntry prefab, with a Label text child, is given as WorldsPlacer, and
        // parentTransform is the list itself, whose children Main reads.
        lector.WorldsPlacer = entrada;
        lector.parentTransform = lista.transform;
        lista.SetActive(true);

        GameObject muestra = Objeto("DropdownSample");
        DropdownSample botones = muestra.AddComponent<DropdownSample>();
        Campo(botones, "text", Texto(Objeto("Text", muestra)));
        Campo(botones, "dropdownWithoutPlaceholder", Objeto("Dropdown", muestra).AddComponent<TMP_Dropdown>());
        // DropdownPlaceholder is also the object Main finds by name to set this dropdown's value.
        Campo(botones, "dropdownWithPlaceholder", Objeto("DropdownPlaceholder", muestra).AddComponent<TMP_Dropdown>());
        muestra.SetActive(true);

        GameObject titulo = Objeto("Title");
        // The text component is added before activation, so textMesh is set when the title's Awake
        // runs.
        Campo(titulo.AddComponent<SelfWritingText>(), "textMesh", Texto(titulo));
        titulo.SetActive(true);
        GameObject espada = Objeto("Sword");
        espada.AddComponent<SwordAnim>().animator = espada.AddComponent<Animator>();
        espada.SetActive(true);
    }
}
