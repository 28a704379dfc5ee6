/*
 * Brings a dead player back when the respawn button is clicked. It shows the model and arrow
 * again, turns movement back on, refills life to maxLife, moves the player to a random spot, and
 * then destroys the button's parent object.
 */
using UnityEngine;

public class Respawn : MonoBehaviour
{
    /// <summary>
    /// Marked NonSerialized, so these must be set by code before any method here runs.
    /// </summary>
    [System.NonSerialized] public GameObject playerObject;
    [System.NonSerialized] public GameObject model;
    [System.NonSerialized] public GameObject arrow;

    LifeManager lifeManagerScript;
    public void respawnButtonClick(){

        respawn();
        // The parent is captured before being destroyed; Destroy removes it only at the end of the
        // frame, so SetPosition still runs.
        GameObject parent= gameObject.transform.parent.gameObject;
        SetPosition();
        Destroy(parent);
    }
    public void respawn()
    {
        
        model.SetActive(true);
        arrow.SetActive(true);
        playerObject.GetComponent<PlayerMovementController>().enabled=true;
        lifeManagerScript = playerObject.GetComponent<LifeManager>();
        lifeManagerScript.life = lifeManagerScript.maxLife;
    }

    public void SetPosition()
    {
        // Integer Range gives 0 to 4 on each axis, so the player lands on one of 25 grid points.
        Vector2 pos = new Vector2(UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(0, 5));
        playerObject.transform.position = pos;
    }

}
