// Stand-in for the 2D navigation-mesh package's surface: reports the bake, builds no mesh.
using UnityEngine;

namespace NavMeshPlus.Components
{
    public class NavMeshSurface : MonoBehaviour
    {
        public void BuildNavMesh() => Debug.Log("NavMeshSurface " + gameObject.name + ": navigation baked");
    }
}
