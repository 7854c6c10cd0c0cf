using UnityEngine;

// stores how long the wall is, used to check when to destroy wall prefab.
public class PrefabSize : MonoBehaviour 
{
    public float length;
    /// <summary>
    /// False by default, so a prefab can be removed unless it is flagged.
    /// </summary>
    public bool undestroyable = false;

}
