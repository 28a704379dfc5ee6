/*
 * Loads the world whose name matches this object: when called with true, it builds
 * dataPath/Worlds/<object name>.bin and passes that path to the WorldSettingManager on
 * "LobbyController".
 */
using System.IO;
using UnityEngine;

public class WorldReaderButton : MonoBehaviour
{   
    public void SelectWorld(bool seleccionar)
    {  
        Debug.Log(seleccionar);
        if(seleccionar){
            
            GameObject LManager= GameObject.Find("LobbyController");
            string carpetaPath = Path.Combine(Application.dataPath, "Worlds");
            var nombreSinExtension = gameObject.name;
            // An object named "Forest" gives Path.Combine(dataPath, "Worlds", "Forest.bin").
            LManager.GetComponent<WorldSettingManager>().ObtenerMundoGuardado(Path.Combine(carpetaPath, nombreSinExtension + ".bin"));
        }


    }
   
}
