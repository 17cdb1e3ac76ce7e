/*
 * Shows a dropped hero card and fades it in. IsAction lets MyClick play the fade-out only once per
 * Setup and ignores clicks before Setup.
 */
using UnityEngine;

public class ShowFightCard : MonoBehaviour
{
    public CardMsLoad CardMsLoad;
    public UIPanel MyPanel;
    public TweenAlpha MyTweenAlpha;
    public bool IsAction = false;

    public void Setup(DataSource.DropFightCard info)
    {
        CardMsLoad.Setup(info.MyHeroConfig,true);
        CardMsLoad.gameObject.SetActive(true);
        MyTweenAlpha.PlayForward();
        IsAction = true;
    }

    public void MyClick()
    {
        if (!IsAction) return;
        IsAction = false;
        MyTweenAlpha.PlayReverse();
    }
}
