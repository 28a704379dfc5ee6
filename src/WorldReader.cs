/*
 * Lists saved worlds at startup. It scans the Worlds folder under Application.dataPath and, for
 * each .bin file, adds a WorldsPlacer instance under parentTransform, with both its object name
 * and its label set to the file name without extension.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;

public class WorldReader : MonoBehaviour
{
    public GameObject WorldsPlacer;
    string carpetaPath;
    public Transform parentTransform;

    void Start()
    {
        carpetaPath = Path.Combine(Application.dataPath, "Worlds");
        InstantiateObjects();
    }

    private void InstantiateObjects()
    {
        // Throws DirectoryNotFoundException if the Worlds folder does not exist.
        string[] archivos = Directory.GetFiles(carpetaPath);

        foreach (string archivo in archivos)
        {
            // The extension match ignores case, so "Forest.BIN" is listed too.
            if (Path.GetExtension(archivo).Equals(".bin", StringComparison.OrdinalIgnoreCase))
            {
                string nombreSinExtension = Path.GetFileNameWithoutExtension(archivo);
                GameObject instancia = Instantiate(WorldsPlacer, Vector3.zero, Quaternion.identity);
               instancia.transform.SetParent(parentTransform);
               // The object name is what WorldReaderButton uses to rebuild the file path, so it
               // must stay the bare file name.
               instancia.name=nombreSinExtension; 
                instancia.GetComponentInChildren<TextMeshProUGUI>().text = nombreSinExtension;
            }
        }
    }
}
