/*
 * Small popup that writes a stage's coin reward into numLab when showTips is called and hides
 * itself when the mask is clicked.
 */
using UnityEngine;
public class ExperienceRewardlTipsView : BaseView
{
    private GameObject mask;
    public UILabel numLab;
    public ExperienceRewardlTipsView(GameObject go)
        : base(go) {
    }
    protected override void InitStatic() {
        numLab = mTrans.Find("CoinLabel").GetComponent<UILabel>();
        mask = mTrans.Find("mask").gameObject;
    }
    protected override void AddEvent() {
        MouseClickEvent.Get(mask).onClick = btnsHander;
    }

    void btnsHander(GameObject source) {
        Show(false);
    }
    public override void Show(bool isShow) {
        base.Show(isShow);
        if (isShow) {
            
        }

    }

    /// <summary>
    /// Opens the popup before writing the label; ExperienceView calls it for boxes not yet reached.
    /// </summary>
    public void showTips(ZhenConfig config) {
        Show(true);
        numLab.text = config.Coin + "";
    }


}
