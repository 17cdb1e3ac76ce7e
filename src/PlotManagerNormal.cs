/*
 * Shows the boss tip with its sound, fades it from alpha 1 to 0 after DisTime seconds, and hides
 * it 2 s later. The steps are chained by Invoke with method names as strings.
 */
using UnityEngine;

public class PlotManagerNormal : MonoBehaviour
{
    public GameObject LabelTips;
    public GameObject CutScenceTip;
    public UISprite LabelCurrentFightNum;
    public GameObject BossTip;
    public float DisTime;
    public void Go_ShowBossTip()
    {
        AudioController.Play("boss", AudioTool.soundVolume, 0f, 0f);
        BossTip.gameObject.SetActive(true);
        Invoke("Disappear", DisTime);
    }

    public void Disappear()
    {
        TweenAlpha tTweenAlpha = BossTip.GetComponent<TweenAlpha>();
        tTweenAlpha.ResetToBeginning();
        tTweenAlpha.from = 1;
        tTweenAlpha.to = 0;
        tTweenAlpha.Play(true);
        Invoke("SetFalse", 2f);
    }

    void SetFalse()
    {
        BossTip.SetActive(false);
    }
}
