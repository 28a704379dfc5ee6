using Mirror;
using UnityEngine;

/// <summary>
/// Life of a player. At 0 the player is hidden and a respawn panel opens; its Respawn button
/// brings the player back.
/// </summary>
public class LifeManager : NetworkBehaviour
{
    public int life = 100;
    public int maxLife = 100;
    [SerializeField] private GameObject model;
    [SerializeField] private GameObject arrow;
    [SerializeField] private GameObject respawnPanel;

    void Update()
    {
        // The hidden model marks a death already handled, so the panel opens once.
        if (life <= 0 && model.activeSelf)
        {
            model.SetActive(false);
            arrow.SetActive(false);
            GetComponent<PlayerMovementController>().enabled = false;
            Canvas canvas = FindObjectOfType<Canvas>();
            Respawn respawn = Instantiate(respawnPanel, canvas.transform).GetComponentInChildren<Respawn>();
            respawn.playerObject = gameObject;
            respawn.model = model;
            respawn.arrow = arrow;
        }
    }
}
