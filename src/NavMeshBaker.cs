using NavMeshPlus.Components;
using UnityEngine;

/// <summary>
/// Bakes navigation once LazyFloodFill has placed every tile.
/// </summary>
public class NavMeshBaker : MonoBehaviour
{
    [SerializeField] private NavMeshSurface surface;

    public void BakeNavMeshSurface()
    {
        surface.BuildNavMesh();
    }
}
