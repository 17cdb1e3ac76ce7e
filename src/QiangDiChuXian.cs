/*
 * Plays "feima" once and, from Spine's Complete event registered in Start, switches to "feima2" on
 * loop. The name check keeps later loop completions from switching again.
 */
using UnityEngine;
using Spine;

public class QiangDiChuXian : MonoBehaviour
{

    public SkeletonAnimation SkeletonAnimation;

    void Start()
    {
        SkeletonAnimation.state.Complete += Complete;
    }

    public void AnimationGo()
    {
        SkeletonAnimation.loop = false;
        SkeletonAnimation.AnimationName = "feima";
    }

    public void Complete(Spine.AnimationState state, int trackindex, int loopcount)
    {
        if (SkeletonAnimation.AnimationName == "feima")
        {
            SkeletonAnimation.AnimationName = "feima2";
            SkeletonAnimation.loop = true;
        }
    }
}
