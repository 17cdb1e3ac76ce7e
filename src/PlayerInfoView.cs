/*
 * View for the player info strip: a toggle whose root is also the head card item, plus level, VIP
 * and nick labels.
 */
using UnityEngine;

public class PlayerInfoView : BasePanel
{
    public CardGridItem heroItem;
    private UILabel levelLabel;
    private UILabel vipLabel;
    private UILabel nickLabel;
    private int step = 0;

    public PlayerInfoView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        // All labels and the card item live under the Toggle child.
        Transform myToggle = mTrans.Find("Toggle");
        heroItem = new CardGridItem(myToggle.gameObject);
        levelLabel = myToggle.Find("Label/Level").GetComponent<UILabel>();
        vipLabel = myToggle.Find("Label/Vip").GetComponent<UILabel>();
        nickLabel = myToggle.Find("Label/Nick").GetComponent<UILabel>();
    }

    protected override void AddEvent()
    {
    }

    public void SetData(string nick, double exp, double expMax, int level, int vip)
    {
        // Level 12 shows as Lv12, and VIP is shown as the bare number.
        levelLabel.text = "Lv" + level.ToString();
        vipLabel.text = vip.ToString();
        nickLabel.text = nick;
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
    }
}
