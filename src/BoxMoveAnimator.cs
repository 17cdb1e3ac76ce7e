/*
 * Plays a one-shot box-opening effect: startRatoion hides this sprite and shows the Mask and the
 * sibling MoveBox Spine animation. A coroutine waits three seconds, hides MoveBox and calls
 * endMoveY. endMoveY restores the sprite with a name picked by isGoldBox, puts it back at the Y
 * saved in Start, clears the busy flag and opens ExperiencePrizeView.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

// ReSharper disable ArrangeThisQualifier
// ReSharper disable once CheckNamespace

public class BoxMoveAnimator : MonoBehaviour
{
    int curMove;
    UISprite icon;
    float startY;
    public int isGoldBox = 0;
    bool isMoveing = false;
    public int moveTotal = 10;
    int raotionIndex = -1;
    public GameObject Mask;
    void Start()
    {
        startY = transform.localPosition.y;
        icon = GetComponent<UISprite>();
    }

    void Update()
    {

    }
    public void startRatoion()
    {
        // isMoveing stays true until endMoveY runs, so calls made during the three-second effect
        // are ignored.
        if (isMoveing) return;
        isMoveing = true;
        moveRoation();
    }

    void moveRoation()
    {
        icon.alpha = 0;
        gameObject.transform.parent.Find("MoveBox").gameObject.SetActive(true);
        Mask.SetActive(true);
        var animation = gameObject.transform.parent.Find("MoveBox").GetComponent<SkeletonAnimation>();

        // Slots go back to the setup pose so each run starts from the same state; A plays once,
        // and B and C are queued on track 0 after it.
        animation.skeleton.SetSlotsToSetupPose();
        animation.state.SetAnimation(0, "A", false);
        animation.state.AddAnimation(0, "B", true, 1);
        animation.state.AddAnimation(0, "C", true, 1);
        StartCoroutine(WaitAndPrint(3f));
    }

    private IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        print("WaitAndPrint " + Time.time);
        gameObject.transform.parent.Find("MoveBox").gameObject.SetActive(false);
        endMoveY();

    }


    void endMoveY()
    {
        icon.alpha = 1;
        // isGoldBox 1 picks the first sprite name; any other value picks the second.
        icon.spriteName = isGoldBox == 1 ? "1_0002_gold3" : "1_0003_silver3";
        transform.localPosition = new Vector3(transform.localPosition.x, startY, transform.localPosition.z);
        isMoveing = false;
        Mask.SetActive(false);
        ExperiencePrizeView.Instace.Show(true);
    }

}
