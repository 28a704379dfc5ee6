using System.IO;
using UnityEngine;

/// <summary>
/// Sits on the "LobbyController" object of the main menu.
/// </summary>
public class WorldSettingManager : MonoBehaviour
{
    /// <summary>
    /// Sets the two keys LazyFloodFill reads in Awake, so the next "Game" scene loads this world.
    /// </summary>
    public void ObtenerMundoGuardado(string path)
    {
        PlayerPrefs.SetString("MapName", Path.GetFileNameWithoutExtension(path));
        PlayerPrefs.SetString("Loading", "true");
        PlayerPrefs.Save();
    }
}
