// Stand-in for spine-unity's SkeletonDataAsset (Spine is not here; the skeleton data is blank art).
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
    public float scale = 1f;

    /// <summary>
    /// Drops the loaded skeleton data; blank data holds nothing to drop.
    /// </summary>
    public void Clear()
    {
    }
}
