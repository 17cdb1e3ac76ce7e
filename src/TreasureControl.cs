/*
 * Opens a chest: plays "B" once on track 0 and queues "C" looping after it with a delay of 1. It
 * disables the collider so the chest can't be clicked again, and shows Guangquan a second later if
 * it is assigned.
 */
using UnityEngine;

public class TreasureControl : MonoBehaviour
{
    public BoxCollider BoxCollider;

    public SkeletonAnimation SekleSkeletonAnimation;

    public GameObject Guangquan;

    public void OpenTreasure()
    {
        SekleSkeletonAnimation.skeleton.SetSlotsToSetupPose();
        SekleSkeletonAnimation.state.SetAnimation(0, "B", false);
        SekleSkeletonAnimation.state.AddAnimation(0, "C", true, 1);
        BoxCollider.enabled = false;
        if (Guangquan != null)
        {
            Invoke("ShowGuangquan", 1f);
        }
    }

    void ShowGuangquan()
    {
        Guangquan.SetActive(true);
    }
}
