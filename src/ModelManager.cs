using UnityEngine;

/// <summary>
/// On the hero's "Model" child, beside its SkeletonAnimation: the model's animation speed.
/// </summary>
public class ModelManager : MonoBehaviour
{
    private SkeletonAnimation _skeletonAnimation;

    public float TimeScale
    {
        get { return _skeletonAnimation.timeScale; }
        set { _skeletonAnimation.timeScale = value; }
    }

    public void Setup()
    {
        _skeletonAnimation = GetComponent<SkeletonAnimation>();
    }
}
