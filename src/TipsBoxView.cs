/*
 * A lazily created singleton label box for the strength, coin and gold tabs, each with its own
 * text and fixed local position. Clicking its background hides it.
 */
using UnityEngine;

public class TipsBoxView : BasePanel
{
    public enum Tab
    {
        strength = 0,
        coin = 1,
        gold = 2,
    }
    private static TipsBoxView instance;

    private UILabel label;
    private GameObject bg;

    public TipsBoxView(GameObject go)
        : base(go)
    {        

    }

    public static TipsBoxView Instance
    {
        get
        {
            if (instance == null)
            {               
                // On first access, the view is built from the "TipsBox" object on the center
                // panel.
                instance = new TipsBoxView(UITool.FindUIGameObject("TipsBox", UITool.PanelType.Center));
            }
            return instance;
        }
    }

    /// <summary>
    /// curTab and Pos are kept so that Show(true) can replay the last ShowTab call.
    /// </summary>
    public Tab curTab { get; set; }
    public Vector3 Pos { get; set; }

    protected override void InitStatic()
    {
        label = mTrans.Find("BG/Label").GetComponent<UILabel>();
        bg = mTrans.Find("BG").gameObject;
    }

    protected override void AddEvent()
    {
        MouseClickEvent.Get(bg).onClick = OnBtnClick;
    }

    private void OnBtnClick(GameObject ob)
    {
        instance.Show(false);
    }

    public void ShowTab(Tab tab, Vector3 pos)
    {
        // Calls base.Show rather than Show, because this class's Show(true) calls ShowTab and
        // would otherwise recurse without end.
        base.Show(true);
        Pos = pos;
        curTab = tab;
        switch (tab)
        {
            case Tab.strength:
                label.text = "体力";
                mTrans.localPosition = new Vector3(-40, 264, 0);
                break;
            case Tab.coin:
                label.text = "金钱";
                mTrans.localPosition = new Vector3(-370, 264, 0);
                break;
            case Tab.gold:
                label.text = "元宝";
                mTrans.localPosition = new Vector3(-204, 264, 0);
                break;
        }      
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            ShowTab(curTab, Pos);
        }
    }
}
