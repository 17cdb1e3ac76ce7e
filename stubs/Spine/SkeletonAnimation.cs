// Stand-in for spine-unity's SkeletonAnimation component (Spine is not here; the skeleton data is blank art).
using System;
using UnityEngine;

/// <summary>
/// Runs its AnimationState each frame by Time.deltaTime times timeScale; 0 or a disabled
/// component holds it.
/// </summary>
public class SkeletonAnimation : MonoBehaviour
{
    /// <summary>
    /// The asset the Inspector gives it: blank skeleton data.
    /// </summary>
    public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();

    public float timeScale = 1f;

    public bool loop;

    public bool immutableTriangles;

    [NonSerialized]
    private Spine.AnimationState _state;

    [NonSerialized]
    private Spine.Skeleton _skeleton;

    public Spine.AnimationState state
    {
        get { return _state ?? (_state = new Spine.AnimationState()); }
    }

    public Spine.Skeleton skeleton
    {
        get { return _skeleton ?? (_skeleton = new Spine.Skeleton()); }
    }

    /// <summary>
    /// The animation playing on track 0. Each set starts the animation again on track 0, with
    /// loop.
    /// </summary>
    public string AnimationName
    {
        get { return state.AnimationName; }
        set { state.SetAnimation(0, value, loop); }
    }

    /// <summary>
    /// Starts again from the skeleton data: a new state (with no handlers) and skeleton.
    /// </summary>
    public void Reset()
    {
        _state = null;
        _skeleton = null;
    }

    void Update()
    {
        state.Update(Time.deltaTime * timeScale);
    }
}

namespace Spine.Unity
{
    /// <summary>
    /// The same component under the namespace of later spine-unity versions.
    /// </summary>
    public class SkeletonAnimation : global::SkeletonAnimation
    {
    }
}
