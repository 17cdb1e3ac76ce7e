// Stand-in for the fog-of-war asset's FogOfWar component (the asset is not here; nothing is drawn).
using UnityEngine;

public class FogOfWar : MonoBehaviour
{
    /// <summary>
    /// Set true to cover again the area the revealers uncovered.
    /// </summary>
    public bool ClearAll;
}
