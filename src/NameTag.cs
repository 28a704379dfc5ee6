/*
 * Puts a player's name on a UI label and keeps that label over a target in world space. TagSpawn
 * creates the label, finds the camera and sets the flag. Update does nothing until TagSpawn has
 * run, and then only on the local player's copy.
 */
using System.Collections.Generic;
using Mirror;
using TMPro;
using UnityEngine;

public class NameTag : NetworkBehaviour
{
    public Transform targetObject;
    public GameObject textPrefab;
    public GameObject cameraHolder;
    private TextMeshProUGUI textToFollow;
    public Camera cam;
    private bool enEscena=false;
    List<GameObject> otrosJugadores= new List<GameObject>();
    List<TextMeshProUGUI> textoJugadores= new List<TextMeshProUGUI>();
public void TagSpawn()
{
    // Parents the label to the first Canvas found in the scene, so the scene needs at least one.
    Canvas canvas = GameObject.FindObjectOfType<Canvas>();
    textToFollow = Instantiate(textPrefab, canvas.transform).GetComponent<TextMeshProUGUI>();
    textToFollow.rectTransform.position = gameObject.transform.position;
    // The camera is looked up under cameraHolder here rather than assigned, so any value set in
    // the inspector is replaced.
    cam = cameraHolder.gameObject.GetComponentInChildren<Camera>();
    textToFollow.text = GetComponent<PlayerObjectController>().PlayerName;
    enEscena=true;
}
    
    void Update()
    {
        // enEscena stays false until TagSpawn runs, which keeps textToFollow and cam from being
        // read before they exist.
        if(enEscena&&isLocalPlayer){
                        // Converts the target's world position to screen pixels each frame, so the
                        // label stays over the target as the camera moves.
                        textToFollow.rectTransform.position = RectTransformUtility.WorldToScreenPoint(
                cam,
                targetObject.position
            );
        }
        
        
    }
}
