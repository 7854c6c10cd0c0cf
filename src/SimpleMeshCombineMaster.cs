using UnityEngine;

// Combines all meshes so that there is less drawcalls
// Used to optimize performance
public class SimpleMeshCombineMaster : MonoBehaviour 
{
    /// <summary>
    /// Enable/disable lightmap UV generation of combined mesh
    /// </summary>
    public bool generateLightmapUV;
}
