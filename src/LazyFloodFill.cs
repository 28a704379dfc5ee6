/*
 * Builds a square tile world from a seed: Start either generates a grid of biome indices or reuses
 * one saved on disk, and in both cases reads the grid back from the gzip file before painting it.
 * Generation scatters random biome indices into an empty grid, then spreads them into zero cells
 * over Iter passes. The grid is stored as comma and newline text, which WriteToFile and
 * ReadFromFile compress and decompress in length-prefixed pieces. MapLoad reseeds Unity's random
 * generator and paints each cell's biome tiles plus random grass, rocks and trees onto separate
 * tilemaps. Awake must run first, because it sets worldName, may load size, name and seed from
 * JSON, and derives Iter from size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Mirror;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Tilemaps;
 
/// <summary>
/// Networked component whose SyncVar fields are sent by Mirror from server to clients; world files
/// live under Application.dataPath/Worlds and are named from worldName.
/// </summary>
public class LazyFloodFill : NetworkBehaviour
{

    /// <summary>
    /// Biome tiles go on the per-biome maps, while decorations go on the three Nature maps, so
    /// decorations can be placed without replacing ground tiles.
    /// </summary>
    [SerializeField] private Tilemap SwampMap, PlainMap, DesertMap, DarkPlainsMap, SnowMap, WaterMap, Nature, NatureNotCollider, NatureNotColliderUp;
    /// <summary>
    /// bordes is indexed directly by the grid value, so generated values stay below bordes.Length.
    /// MapLoad also reads fixed slots: nature up to 7, snowTreeAndRocks up to 7, plainTreeAndRocks
    /// up to 4 and driedTreeAndRocks up to 6.
    /// </summary>
    [SerializeField] public TileBase[] bordes, nature, snowTreeAndRocks, plainTreeAndRocks, driedTreeAndRocks;
    /// <summary>
    /// Denominator for decoration chances. With 50, a grass, flower or rock result has a 1 in 50
    /// chance, and each tree roll has a 1 in 150 chance (natureProb*3).
    /// </summary>
    [SerializeField] public int natureProb = 50;
    /// <summary>
    /// indiceDeProb drives both the diagonal reach in LazyBoolFill and the spread chance in
    /// FloodFill. Iter is overwritten in Awake from size.
    /// </summary>
    [SerializeField] private int indiceDeProb = 1, Iter = 10;
    private readonly string extension = ".bin";
    [SyncVar]
    public int size;
    [SyncVar]
    private string worldName;
    [SyncVar]
    public int seed;
    [SyncVar]
    public bool LoadMap;
    /// <summary>
    /// Holds the decompressed grid text that Start reads back from disk before calling MapLoad.
    /// </summary>
    private string mapString;
    [SyncVar]
    private string filePath;
    public NavMeshBaker[] meshBakers;
    private const int ChunkSize = 1024; // Tamaño del bloque de datos para comprimir y escribir en el archivo
    private bool jsonReaded = false;
    [SyncVar]
    int randomNature;

    GameObject localPlayer;


    void Awake()
    {
        Debug.Log("Lazy is now Awake!");
        // worldName is set before JsonReader and CrearCarpeta run, because both build file paths
        // from it.
        worldName = PlayerPrefs.GetString("MapName", "newWorld");
        localPlayer = GameObject.Find("LocalGamePlayer");
        // Only the player with ID 1 loads size, name and seed from the saved JSON. Other players
        // keep the values Mirror syncs.
        if (localPlayer.GetComponent<PlayerObjectController>().PlayerIDNumber == 1)
        {
            JsonReader();
        }
        // The "Loading" preference is stored as the text "true" or "false". bool.Parse throws on
        // any other text.
        LoadMap =  bool.Parse(PlayerPrefs.GetString("Loading", "false"));

        // Size has a floor of 400. A saved size is raised to at least 400 before Iter is derived
        // from it.
        if (size < 400)
        {
            size = 400;
        }
        // The spread pass count scales with size; for example, size 400 gives 400*0.125 = 50
        // passes.
        Iter = Mathf.RoundToInt(size * 0.125f);
    }
    void Start()
    {
        Debug.Log("Starting lazy");
        // Seeding here makes GenerateMap's random draws repeat for the same seed and size.
        UnityEngine.Random.InitState(seed);

        Debug.Log("variables: size = " + size + Environment.NewLine
                                       + " worldName = " + worldName + Environment.NewLine
                                       + " seed = " + seed + Environment.NewLine
                                       + " LoadMap = " + LoadMap + Environment.NewLine
                                       + " loadMapEnRegistro = " + bool.Parse(PlayerPrefs.GetString("Loading", "false")) + Environment.NewLine
                                       + " MapMatrix = " + PlayerPrefs.GetString("MapMatrix") + " filepath = " + filePath);

        // A load request falls back to generation when no map file with this world name exists
        // under the Worlds folder.
        if(!ChequearExistencia(Path.Combine(Application.dataPath, "Worlds"), extension) && LoadMap)
        {
            LoadMap = false;
        } 

        if (LoadMap == false)
        {
            // Generating overwrites any map file with the same world name.
            filePath = CrearCarpeta(extension);
            WriteToFile(filePath, GenerateMap()); 
            Debug.Log("Archivo creado en: " + filePath);
        }

        if (LoadMap == true)
        {
            filePath = CrearCarpeta(extension);
        }

        Debug.Log("variables post creacion: size = " + size + Environment.NewLine
                                      + " worldName = " + worldName + Environment.NewLine
                                      + " seed = " + seed + Environment.NewLine
                                      + " LoadMap = " + LoadMap + Environment.NewLine
                                      + " loadMapEnRegistro = " + bool.Parse(PlayerPrefs.GetString("Loading", "false")) + Environment.NewLine
                                      + " MapMatrix = " + PlayerPrefs.GetString("MapMatrix") + " filepath = " + filePath);

        // The grid always comes from the file, whether it was just generated or loaded earlier, so
        // both paths go through the same parsing.
        mapString = ReadFromFile(filePath);
        MapLoad(mapString);
        // Resetting the flag means the next session generates a new map unless something sets
        // "Loading" again.
        PlayerPrefs.SetString("Loading", "false");
        PlayerPrefs.Save(); 

        // Nav meshes are baked after MapLoad has placed the tiles, and spawners run after the
        // bake.
        foreach (var baker in meshBakers)
        {
            baker.BakeNavMeshSurface();
        }

        foreach (var spwn in GameObject.Find("SpawnManager").GetComponents<SpawnManager>())
        {
            spwn.SpawnObjects();
        }
        Debug.Log("se ejecuto Start en Lazy");
        // A player other than ID 1 writes the JSON only when no file for this world name exists,
        // so an existing one is never overwritten here.
        if (localPlayer.GetComponent<PlayerObjectController>().PlayerIDNumber != 1 && !ChequearExistencia(Path.Combine(Application.dataPath, "Worlds"), ".json"))
        {
            JsonCreate();
        }
    }

    /// <summary>
    /// Every value is written as a string, under the keys that JsonReader looks for: size, wrldName
    /// and seed.
    /// </summary>
    public void JsonCreate()
    {
        var jsonPath = CrearCarpeta(".json");
        var jsonData = new Dictionary<string, string>
        {
            { "size", size.ToString() },
            { "wrldName", worldName },
            { "seed", seed.ToString() }
        };

        Debug.Log(string.Format("El diccionario está compuesto por: {0}", jsonData));
        string jsonString = JsonConvert.SerializeObject(jsonData, Formatting.Indented);

        Debug.LogWarning("La entrada de jsonData es: " + jsonString);
        File.WriteAllText(jsonPath, jsonString);
        Debug.Log("El path del json se creó en: " + jsonPath);
        
    }


    /// <summary>
    /// When the file is missing, size, worldName and seed keep their current values. A missing key
    /// also leaves its field unchanged. int.Parse throws if a stored number is not an integer.
    /// </summary>
    public void JsonReader()
    {

        var jsonPath = CrearCarpeta(".json");
        Debug.Log("leo = " + jsonPath + "y la existencia es = " + File.Exists(jsonPath));

        if (File.Exists(jsonPath))
        {
            Dictionary<string, string> loadedData = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(jsonPath));
            if (loadedData.ContainsKey("size"))
            {
                size = int.Parse(loadedData["size"]);
            }
            if (loadedData.ContainsKey("wrldName"))
            {
                worldName = loadedData["wrldName"];
            }
            if (loadedData.ContainsKey("seed"))
            {
                seed = int.Parse(loadedData["seed"]);
            }
            Debug.Log(string.Format("Se leyó el Json correctamente con los valores: size={0}, worldname={1}, seed={2}", size, worldName, seed));
                
        }

        jsonReaded = true;
    }

    /// <summary>
    /// Returns true only when the folder exists, holds at least one file, and contains worldName
    /// plus ext. For example, with world "a" and ext ".bin", a folder holding only "b.bin" gives
    /// false.
    /// </summary>
    private bool ChequearExistencia(string filepath, string ext)
    {
        if (Directory.Exists(filepath))
        {
            string[] CountFolder = Directory.GetFiles(filepath);
            Debug.Log("World count = " + CountFolder.Length.ToString());
            if (CountFolder.Length != 0)
            {
                if (File.Exists(Path.Combine(filepath, worldName + ext)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        } else {
            return false;
        }
        
    }


    /// <summary>
    /// Only makes sure the Worlds folder exists and returns the path for worldName plus ext. The
    /// file itself is not created.
    /// </summary>
    private string CrearCarpeta(string ext)
    {
        string folderPath = Path.Combine(Application.dataPath, "Worlds");

        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
            Debug.Log("Carpeta creada exitosamente.");
        }

        string filePath = Path.Combine(folderPath, worldName + ext);

        Debug.Log("Ruta completa del archivo: " + filePath);
        return filePath;
    }
    /// <summary>
    /// File.Create overwrites any existing map with the same world name. Each chunk is written by
    /// BinaryWriter with its length prefix, so chunk boundaries never split the data on read. A
    /// failed write is logged and rethrown, so Start never reads back a missing or stale map.
    /// </summary>
    private void WriteToFile(string filePath, string data)
    {
        try
        {
            using (FileStream fileStream = File.Create(filePath))
            using (GZipStream gzipStream = new GZipStream(fileStream, CompressionMode.Compress))
            using (BinaryWriter writer = new BinaryWriter(gzipStream))
            {
                for (int i = 0; i < data.Length; i += ChunkSize)
                {
                    // The last chunk takes whatever is left. For example, 2500 characters are
                    // written as 1024, 1024 and 452.
                    int chunkSize = Math.Min(ChunkSize, data.Length - i);
                    string chunk = data.Substring(i, chunkSize);
                    writer.Write(chunk);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("Error al comprimir y escribir en el archivo: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Errors are logged, not thrown, so a failure returns whatever text was read so far, or an
    /// empty string.
    /// </summary>
    private string ReadFromFile(string filePath)
    {
        string result = "";
        try
        {
            using (FileStream fileStream = File.OpenRead(filePath))
            using (GZipStream gzipStream = new GZipStream(fileStream, CompressionMode.Decompress))
            using (BinaryReader reader = new BinaryReader(gzipStream))
            {
                // Reads length-prefixed strings until the stream runs out. The
                // EndOfStreamException ends the loop, and the pieces are joined back into the
                // original text.
                while (true)
                {
                    try
                    {
                        result += reader.ReadString();
                    }
                    catch (EndOfStreamException)
                    {
                        // Se ha alcanzado el final del archivo
                        break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("Error al descomprimir y leer desde el archivo: " + ex.Message);
        }
        return result;
    }

    /// <summary>
    /// The first pass marks sparse cells with a random bordes index, which can itself be 0. Each
    /// later pass lets zero cells take a neighbour's value. The draws happen in a fixed order, so
    /// the same seed gives the same grid.
    /// </summary>
    private string GenerateMap()
    {
        int[,] map = new int[size, size];
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                if (LazyBoolFill(x, y) == true)
                {
                    map[x, y] = UnityEngine.Random.Range(0, bordes.Length);
                }
                else
                {
                    map[x, y] = 0;
                }
            }
        }

        // Updates are made in place, so a value copied into a cell can spread again within the
        // same pass. Border rows and columns are skipped, so they keep their first-pass values.
        for (int z = 0; z < Iter; z++)
        {
            for (int x = 0; x < size; x++)
            {
                for (int y = 0; y < size; y++)
                {
                    if (x - 1 >= 0 && x + 1 < size && y - 1 >= 0 && y + 1 < size)
                    {
                        map[x, y] = FloodFill(map[x, y], map[x - 1, y], map[x + 1, y], map[x, y + 1], map[x, y - 1]);
                    }
                }
            }
        }
        return ArrayToString(map);
    }



    /// <summary>
    /// The parsed grid is expected to be size by size. Values 0 and 1 become water; 2 plain, 3
    /// desert, 4 snow, 5 dark plains and 6 swamp. Any other value gets no tile.
    /// </summary>
    private void MapLoad(string mapString)
    {
        int[,] matrix = StringToArray(mapString);
        Debug.Log("la seed de los arboles es: " + seed);
        // Reseeding before decoration ties the decoration layout to the seed, because the random
        // draws happen in a fixed cell order.
        UnityEngine.Random.InitState(seed);

        
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                
                
                // Range is exclusive at the top, so the result is 0 to natureProb-1. Outcomes 0, 1
                // and 2 each pick a decoration.
                randomNature = UnityEngine.Random.Range(0, natureProb);
                TileBase tile = bordes[matrix[i, j]];
                if (matrix[i, j] == 0 || matrix[i, j] == 1)
                {
                    SeteadoBordes(WaterMap, tile, i, j);
                }
                if (matrix[i, j] == 2)
                {
                    
                    SeteadoBordes(PlainMap, tile, i, j);

                    TileBase plainTreeLog = plainTreeAndRocks[0];
                    TileBase plainTreeShadow = plainTreeAndRocks[1];
                    TileBase plainTreeBush = plainTreeAndRocks[2];
                    TreeSet(3, i, j, plainTreeLog, plainTreeShadow, plainTreeBush);

                    TileBase plainTreeCrystal = plainTreeAndRocks[3];
                    TreeSet(4, i, j, plainTreeLog, plainTreeShadow, plainTreeCrystal);

                    TileBase plainGrass = nature[0];
                    TileBase plainFlower = nature[1];
                    TileBase plainBush = nature[5];

                    

                    if (randomNature == 0)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), plainGrass);
                    }
                    if (1 == randomNature)
                    {
                        NatureNotCollider.SetTile(new Vector3Int(i, j, 0), plainFlower);
                    }
                    if (2 == randomNature)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), plainBush);
                    }
                }
                if (matrix[i, j] == 3)
                {
                    SeteadoBordes(DesertMap, tile, i, j);
                    
                    TileBase desertGrass = nature[3];
                    TileBase desertRock =  nature[4];

                    TileBase driedTreeLog = driedTreeAndRocks[3];
                    TileBase driedTreeShadow = driedTreeAndRocks[4];
                    TileBase driedTreeBush = driedTreeAndRocks[5];
                    TileBase driedTreeRock = driedTreeAndRocks[6];

                    if (randomNature == 0)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), desertGrass);
                    }
                    if (1 == randomNature)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), desertRock);
                    }
                    // Each desert tree kind draws its own number, so both can hit on one cell; the
                    // bush branch then replaces the log on Nature.
                    if (2 == UnityEngine.Random.Range(0,natureProb*3))
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), driedTreeLog);
                        NatureNotColliderUp.SetTile(new Vector3Int(i, j+1, 0), driedTreeShadow);
                    }
                    if (3 == UnityEngine.Random.Range(0,natureProb*3))
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), driedTreeBush);
                        NatureNotColliderUp.SetTile(new Vector3Int(i, j+1, 0), driedTreeRock);
                    }
                }
                if (matrix[i, j] == 4)
                {
                    SeteadoBordes(SnowMap, tile, i, j);

                    TileBase snowGrass = nature[2];
                    TileBase snowRock = nature[6];

                    TileBase snowTreeLog = snowTreeAndRocks[0];
                    TileBase snowTreeShadow = snowTreeAndRocks[1];
                    TileBase snowTreeBush = snowTreeAndRocks[2];
                    TileBase snowTreeShadow2 = snowTreeAndRocks[3];
                    TileBase snowTreeShadow3 = snowTreeAndRocks[4];
                    TileBase snowTreeBush2 = snowTreeAndRocks[5];
                    TileBase snowIceRockBase = snowTreeAndRocks[6];
                    TileBase snowIceRockUp = snowTreeAndRocks[7];
                    if (randomNature == 0)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), snowGrass);
                    }
                    if (1 == randomNature)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), snowRock);
                    }
                    // Each TreeSet call makes its own draw. The index must be below natureProb*3,
                    // or that tree can never appear.
                    TreeSet(2, i, j, snowTreeLog, snowTreeShadow, snowTreeBush);
                    TreeSet(3, i, j, snowTreeShadow2, snowTreeShadow3, snowTreeBush2);

                    // An ice rock is two cells wide, so it checks the two cells to the left and
                    // the cell below on Nature, and two cells up on the upper layer, before
                    // placing its base and top across columns i and i+1.
                    if (4 == UnityEngine.Random.Range(0, natureProb * 2))
                    {
                        if (
                        Nature.GetTile(new Vector3Int(i - 2, j, 0)) == null && 
                        Nature.GetTile(new Vector3Int(i - 1, j, 0)) == null &&
                        NatureNotColliderUp.GetTile(new Vector3Int(i, j + 2, 0)) == null && 
                        Nature.GetTile(new Vector3Int(i, j - 1, 0)) == null  /* este es un caso borde */
                        )
                        {
                            Nature.SetTile(new Vector3Int(i, j, 0), snowIceRockBase);
                            Nature.SetTile(new Vector3Int(i + 1, j, 0), snowIceRockBase);
                            NatureNotColliderUp.SetTile(new Vector3Int(i, j + 1, 0), snowIceRockUp);
                            NatureNotColliderUp.SetTile(new Vector3Int(i + 1, j + 1, 0), snowIceRockUp);
                        }
                    }
                    

                }
                if (matrix[i, j] == 5)
                {
                    SeteadoBordes(DarkPlainsMap, tile, i, j);
                    
                    TileBase plainTreeLog = plainTreeAndRocks[0];
                    TileBase plainTreeShadow = plainTreeAndRocks[1];
                    TileBase plainTreeBush = plainTreeAndRocks[2];
                    TreeSet(3, i, j, plainTreeLog, plainTreeShadow, plainTreeBush);

                    TileBase plainTreeCrystal = plainTreeAndRocks[4];
                    TreeSet(5, i, j, plainTreeLog, plainTreeShadow, plainTreeCrystal);

                    TileBase plainGrass = nature[0];
                    TileBase plainFlower = nature[1];
                    TileBase plainBush = nature[5];

                    if (randomNature == 0)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), plainGrass);
                    }
                    if (1 == randomNature)
                    {
                        NatureNotCollider.SetTile(new Vector3Int(i, j, 0), plainFlower);
                    }
                    if (2 == randomNature)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), plainBush);
                    }
                }
                if (matrix[i, j] == 6)
                {
                    SeteadoBordes(SwampMap, tile, i, j);

                    TileBase plainSwampGrass = nature[0];
                    TileBase plainSwampGrid = nature[7];

                    TileBase driedTreeLog = driedTreeAndRocks[0];
                    TileBase driedTreeShadow = driedTreeAndRocks[1];
                    TileBase driedTreeBush = driedTreeAndRocks[2];

                    TreeSet(2, i, j, driedTreeLog, driedTreeShadow, driedTreeBush);

                    if (randomNature == 0)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), plainSwampGrass);
                    }
                    if (1 == randomNature)
                    {
                        Nature.SetTile(new Vector3Int(i, j, 0), plainSwampGrid);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws once against natureProb*3, then places a tree only if no Nature tile is one or two
    /// columns to the left and no canopy sits at the top cell. The tree is a log at (i,j), a shadow
    /// to its right, and a canopy two cells wide and three rows tall above.
    /// </summary>
    private void TreeSet(int index, int i, int j, TileBase treeLog, TileBase treeShadow, TileBase treeBush)
        {
            if (index == UnityEngine.Random.Range(0, natureProb*3))
            {
                if (Nature.GetTile(new Vector3Int(i - 2, j, 0)) == null && Nature.GetTile(new Vector3Int(i - 1, j, 0)) == null && NatureNotColliderUp.GetTile(new Vector3Int(i, j + 3, 0)) == null )
                {
                    Nature.SetTile(new Vector3Int(i, j, 0), treeLog);
                    NatureNotCollider.SetTile(new Vector3Int(i + 1, j, 0), treeShadow);
                    NatureNotColliderUp.SetTile(new Vector3Int(i, j + 1, 0), treeBush);
                    NatureNotColliderUp.SetTile(new Vector3Int(i + 1, j + 1, 0), treeBush);
                    NatureNotColliderUp.SetTile(new Vector3Int(i, j + 2, 0), treeBush);
                    NatureNotColliderUp.SetTile(new Vector3Int(i + 1, j + 2, 0), treeBush);
                    NatureNotColliderUp.SetTile(new Vector3Int(i, j + 3, 0), treeBush);
                    NatureNotColliderUp.SetTile(new Vector3Int(i + 1, j + 3, 0), treeBush);
                }
            }
        }

    /// <summary>
    /// Paints the 3x3 block centred on the cell, so each biome's tilemap reaches one cell past its
    /// region and overlaps its neighbours at the edges.
    /// </summary>
    private void SeteadoBordes(Tilemap tilemap, TileBase tile, int i, int j)
    {
        tilemap.SetTile(new Vector3Int(i, j, 0), tile);
        tilemap.SetTile(new Vector3Int(i + 1, j, 0), tile);
        tilemap.SetTile(new Vector3Int(i + 1, j + 1, 0), tile);
        tilemap.SetTile(new Vector3Int(i, j + 1, 0), tile);
        tilemap.SetTile(new Vector3Int(i - 1, j, 0), tile);
        tilemap.SetTile(new Vector3Int(i - 1, j - 1, 0), tile);
        tilemap.SetTile(new Vector3Int(i, j - 1, 0), tile);
        tilemap.SetTile(new Vector3Int(i - 1, j + 1, 0), tile);
        tilemap.SetTile(new Vector3Int(i + 1, j - 1, 0), tile);
    }

    /// <summary>
    /// Rows are x and values are y. For example, a 2x2 grid of 1,2 and 3,4 becomes "1,2", a
    /// newline, then "3,4", with no trailing separator.
    /// </summary>
    private string ArrayToString(int[,] array)
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                stringBuilder.Append(array[x, y]);
                if (y < size - 1)
                    stringBuilder.Append(",");
            }
            if (x < size - 1)
                stringBuilder.AppendLine();
        }
        return stringBuilder.ToString();
    }

    private int[,] StringToArray(string mapString)
    {
        // AppendLine may write "\r\n", which leaves "\r" on each row's last value. int.Parse
        // accepts that as trailing white space.
        string[] lines = mapString.Split('\n');
        int[,] array = new int[size, size];
        for (int x = 0; x < size; x++)
        {
            // Needs at least size rows, each with at least size values; otherwise indexing lines
            // or values throws.
            string[] values = lines[x].Split(',');
            for (int y = 0; y < size; y++)
            {
                array[x, y] = int.Parse(values[y]);
            }
        }
        return array;
    }

    /// <summary>
    /// Draws a fresh random point for each cell and returns true if the cell is that point or on
    /// its diagonals within indiceDeProb-1 steps. For example, with indiceDeProb 2 and point
    /// (10,10), cells (9,9), (11,11), (11,9) and (9,11) also match.
    /// </summary>
    private bool LazyBoolFill(int x, int y)
    {
        int randomX = UnityEngine.Random.Range(0, size);
        int randomY = UnityEngine.Random.Range(0, size);
        for (int indice = 0; indice < indiceDeProb; indice++)
        {
            if ((x == randomX && y == randomY) ||
                (x == randomX - indice && y == randomY - indice) ||
                (x == randomX + indice && y == randomY + indice) ||
                (x == randomX + indice && y == randomY - indice) ||
                (x == randomX - indice && y == randomY + indice))
            {
                return true;
            }
        }
        return false;
    }

    private int FloodFill(int actual, int izq, int der, int arr, int abj)
    {
        // A single draw gates all four neighbours. For example, with indiceDeProb 4, Range gives 0
        // to 3 and 4/2 is 2, so only a draw of 3, one chance in four, lets the cell change.
        bool random = UnityEngine.Random.Range(0, indiceDeProb) > indiceDeProb / 2;
        // Only empty cells change. They take the first non-zero neighbour in the order left,
        // below, above, right.
        if (actual == 0)
        {
            if (izq != 0 & random)
                return izq;
            if (abj != 0 & random)
                return abj;
            if (arr != 0 & random)
                return arr;
            if (der != 0 & random)
                return der;
        }
        return actual;
    }
}
