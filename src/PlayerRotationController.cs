/*
 * Turns a pointer around the owning player to face the mouse. Each frame, Update converts the
 * cursor to world space, takes its offset from the player, and DirectionChanged places the pointer
 * at a fixed radius and rotates it. On copies the client does not own, the pointer is hidden.
 * OnDrawGizmos draws an editor-only marker showing which of eight directions the offset points
 * toward.
 */
using Mirror;
using UnityEngine;

public class PlayerRotationController : NetworkBehaviour
{
    public Camera playerCam;
    [SerializeField] private GameObject pointer;
    private Vector2 mousePos;
    private Vector2 mousePosRelativeToPlayer;
    private Vector2 playerPos;
    private float mouseAngle;
    /// <summary>
    /// Distance in world units between the player and the pointer, also used as the gizmo offset.
    /// </summary>
    [SerializeField] private int norma = 3;

    void Update()
    {
        if(isOwned){
            // Hides the cursor in the "Game" scene. The Escape check comes after it, so holding
            // Escape shows the cursor again for that frame.
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game"){
                Cursor.visible = false;
            }
            if (Input.GetKey(KeyCode.Escape))
            {
                Cursor.visible = true;
            }
            // Assigning to a Vector2 drops the z from ScreenToWorldPoint, so the offset is
            // measured in the XY plane only.
            mousePos= playerCam.ScreenToWorldPoint(Input.mousePosition);
            playerPos=transform.position;
            mousePosRelativeToPlayer = mousePos-playerPos;
        
            DirectionChanged(); 
        }
        if (!isOwned){
            pointer.SetActive(false);
        }

     
       
    }
    private void DirectionChanged(){
    // With a zero offset there is no direction to face, so the pointer keeps its last position and
    // rotation.
    if(mousePosRelativeToPlayer.magnitude==0){
        Debug.Log("Mouse at the player position");
        return;
    }
        Vector2 normalizedDirection= mousePosRelativeToPlayer.normalized;
        // For example, with norma 3 and the mouse straight above, the direction is (0,1) and the
        // pointer sits 3 units above the player.
        pointer.transform.position= transform.position+new Vector3(normalizedDirection.x,normalizedDirection.y,0)*norma;
        // SignedAngle measures from +X, and subtracting 90 makes the pointer's up axis face the
        // mouse. Mouse straight up gives 90 - 90 = 0, so there is no rotation.
        mouseAngle = Vector2.SignedAngle(Vector2.right, mousePosRelativeToPlayer) - 90f;
        Quaternion pointerAngle = Quaternion.AngleAxis(mouseAngle, Vector3.forward) ;
        pointer.transform.rotation = pointerAngle;
    }
    void OnDrawGizmos()
    {
        float sphereRadius = 2;
        Vector2 normalizedPlayerRelativeMousePos= mousePosRelativeToPlayer.normalized;
        // Once a diagonal sphere is drawn, this flag stops the straight up, down, left or right
        // spheres from also being drawn.
        bool wasCornerCentered=false;

        // A diagonal counts only when both components exceed 0.5. For example, (0.707, 0.707)
        // takes this black branch, while (0.9, 0.44) fails it and later draws only the blue sphere
        // on the right.
        if (normalizedPlayerRelativeMousePos.x > 0.5f && normalizedPlayerRelativeMousePos.y > 0.5f)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawWireSphere(transform.position + new Vector3(norma, norma), sphereRadius);
            wasCornerCentered=true;
        }
        else if (normalizedPlayerRelativeMousePos.x > 0.5f && normalizedPlayerRelativeMousePos.y < -0.5f)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawWireSphere(transform.position + new Vector3(norma, -norma), sphereRadius);
            wasCornerCentered=true;
        }
        else if (normalizedPlayerRelativeMousePos.x < -0.5f && normalizedPlayerRelativeMousePos.y > 0.5f)
        {
            Gizmos.color = Color.white;
            Gizmos.DrawWireSphere(transform.position + new Vector3(-norma, norma), sphereRadius);
            wasCornerCentered=true;
        }
        else if (normalizedPlayerRelativeMousePos.x < -0.5f && normalizedPlayerRelativeMousePos.y < -0.5f)
        {
            Gizmos.color = Color.gray;
            Gizmos.DrawWireSphere(transform.position + new Vector3(-norma, -norma), sphereRadius);
            wasCornerCentered=true;
        }
        else if (normalizedPlayerRelativeMousePos.y > 0.5f && !wasCornerCentered){
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(transform.position + new Vector3(0, norma), sphereRadius);
            
        }else if (normalizedPlayerRelativeMousePos.y < -0.5f && !wasCornerCentered){
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position + new Vector3(0, -norma), sphereRadius);
        }
        if(normalizedPlayerRelativeMousePos.x > 0.5f && !wasCornerCentered){
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(transform.position + new Vector3(norma, 0), sphereRadius);
        }else if(normalizedPlayerRelativeMousePos.x < -0.5f && !wasCornerCentered){
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireSphere(transform.position + new Vector3(-norma, 0), sphereRadius);
        }
    }
}
