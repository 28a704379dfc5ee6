    /*
     * Scatters the Idle objects to random spots when the scene starts, and shows the cursor
     * whenever the MainMenu scene is active.
     */
    using UnityEngine;
    using UnityEngine.SceneManagement;

        public class RandomIdleSpawn : MonoBehaviour
    {
        [SerializeField] private GameObject[] Idle;[SerializeField] private int random = 10;

        void Start()
        {
            foreach (GameObject i in Idle)
            {
                // Integer Random.Range excludes its maximum, so each coordinate falls between
                // -random and random - 1, for example -10 to 9.
                i.transform.position = new Vector3(Random.Range(-random, random), Random.Range(-random, random), 0);
            }
        }
        void Update(){
            if(SceneManager.GetActiveScene().name == "MainMenu"){
                Cursor.visible = true;
            }
        }
    
}
