/*
 * Shows one row of the arena record list with the challenger, the time, the result, a win or lose
 * icon and a revenge button. RecordView creates each row and fills it through
 * SetRecordInfo(JjcSaveConfig). The revenge button hands the stored config back to
 * ChallengeView.recordView.
 */
using UnityEngine;
using System.Collections.Generic;
public class RecorItemView : BaseView
{
    Role _role;
    /// <summary>
    /// Only the JjcSaveConfig overload sets this, and the revenge click passes it on.
    /// </summary>
    JjcSaveConfig _jjcSaveConfig;
    public UIButton AgainBtn;
    public UILabel MUiLabel;
    public List<GameObject> ShowGO;
    public UISprite WinIcon;
    public UISprite IconUiSprite;

    public RecorItemView(GameObject go)
        : base(go)
    {
    }

    protected override void InitStatic()
    {
        // The template prefab is hidden by RecordView, so each clone turns itself on here.
        cachedGO.SetActive(true);
        // Index 0 is "Win" and index 1 is "Button_Again", and a win maps state to index 1.
        ShowGO = new List<GameObject>();
        ShowGO.Add(mTrans.Find("Win").gameObject);
        ShowGO.Add(mTrans.Find("Button_Again").gameObject);
        AgainBtn = mTrans.Find("Button_Again").GetComponent<UIButton>();
        MUiLabel = mTrans.Find("Label_Tip0").GetComponent<UILabel>();
        WinIcon = mTrans.Find("WinIcon").GetComponent<UISprite>();
        IconUiSprite = mTrans.Find("Icon/Sprite_Icon").GetComponent<UISprite>();
    }

    protected override void AddEvent()
    {
        EventDelegate.Add(AgainBtn.onClick, AgainBtnCallback);
    }

    private void AgainBtnCallback()
    {
        AudioTool.PlaySound("Ui_button.mp3");
        if (ChallengeView.recordView != null)
            ChallengeView.recordView.AgainBtnDelegate(_jjcSaveConfig);
    }

    /// <summary>
    /// 显示胜败信息
    /// </summary>
    /// <param name="dateTime">时间</param>
    /// <param name="state">true表示胜利</param>
    public void SetRecordInfo(Role role, string dateTime, bool state)
    {
        // Uses different wording from the private overload and leaves the win icon unchanged.
        string text = state ? "你胜利了!" : "你失败了!";
        int index = state ? 1 : 0;
        MUiLabel.text = role.Nick + " 在 " + dateTime + " 与你决斗, " + text;

        Debug.Log("ShowGO[mInt]11..." + ShowGO[index]);
        if (index != 0)
        {
            NGUITools.SetActive(ShowGO[index], false);
        }
    }

    public void SetRecordInfo(Role role)
    {
        _role = role;
        int iWin = Random.Range(0, 1);
        bool state = iWin == 1;
        SetRecordInfo(role.Nick, "12:00", state);
    }

    public void SetRecordInfo(JjcSaveConfig jjcSaveConfig)
    {
        _jjcSaveConfig = jjcSaveConfig;
        // A winNum of 1 counts as a win, and any other value as a loss; the time shown is the
        // current local short time.
        bool state = jjcSaveConfig.winNum == 1;
        SetRecordInfo(jjcSaveConfig.Nick, System.DateTime.Now.ToShortTimeString(), state);
    }

    private void SetRecordInfo(string roleName, string dateTime, bool state)
    {
        string text = state ? "你胜利了!" : "你失败了!";
        int index = state ? 1 : 0;
        MUiLabel.text = roleName + " 在 " + dateTime + " 挑战你, " + text;
        // A win uses the "win" sprite at 149×149, and a loss uses "lose" at 108×108.
        if (state)
        {
            WinIcon.spriteName = "win";
            WinIcon.height = WinIcon.width = 149;
        }
        else
        {
            WinIcon.spriteName = "lose";
            WinIcon.height = WinIcon.width = 108;
        }

        // On a win, index 1 hides the revenge button, and a loss changes neither object.
        if (index != 0)
        {
            NGUITools.SetActive(ShowGO[index], false);
        }
    }
}
