/*
 * Restarts the game by requesting a quit and then launching the current executable again as a new
 * process.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class RestartApplication : MonoBehaviour
{
    
    public void Restart() {
  
        UnityEngine.Application.Quit();
        
        // Application.Quit does not stop execution at once, so this line still runs and starts the
        // new instance.
        System.Diagnostics.Process.Start(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
 
    }

}
