// Stand-in for the fog-of-war asset's FogOfWarRevealer component (the asset is not here; nothing is drawn).
using UnityEngine;

public class FogOfWarRevealer : MonoBehaviour
{
    /// <summary>
    /// World radius uncovered around the object.
    /// </summary>
    public float radius;
}
