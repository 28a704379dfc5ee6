using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Empty component with no culling behaviour.
/// </summary>
public class OcclusionCulling : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
