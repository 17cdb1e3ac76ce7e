/*
 * Panel that lists candidate helpers in a one-column clip view and caches the helper dictionary
 * fetched from the server. On show it fetches again when there is no cache, when refresh is set,
 * or when more than 30 minutes of estimated server time have passed since the last fetch.
 * Otherwise it reuses the cached list. A fetch shows the loading indicator and rebuilds the list
 * in its callback. Button clicks hide the guide and pass the button's GameObject name to
 * onClickBtn.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class AidSelectView : BasePanel
{


    public bool refresh = false;//在外面经验被刷新了,点开tanel需要重新请求

    private GameObject confirmBtn;
    private GameObject cancelBtn;
    private GameObject closeBtn;

    public GameObject guide;

    public StringDelegate onClickBtn;
    public ClipView clipView;
    private List<FriendInfo> helpList = new List<FriendInfo>();
    private Dictionary<int, List<FriendInfo>> helperDic;
    /// <summary>
    /// Server time at the last successful fetch, used for the 30-minute freshness check.
    /// </summary>
    private System.DateTime dataServerTime;

    public AidSelectView(GameObject go)
        : base(go)
    {
    }
    protected override void InitStatic()
    {
        guide = mTrans.Find("Guide").gameObject;

        confirmBtn = mTrans.Find("Btn_Confirm").gameObject;
        cancelBtn = mTrans.Find("Btn_Cancel").gameObject;
        closeBtn = mTrans.Find("Btn_Close").gameObject;

        clipView = new ClipView(mTrans.Find("ClipView").gameObject);
        clipView.createItem = new BaseItem.Create(CreateItem);
        clipView.Padding = new Vector2(5f, 5f);
        clipView.MaxPerLine = 1;
    }

    BaseItem CreateItem(GameObject itemGO, System.Object itemVO)
    {
        AidPlayerItem item = new AidPlayerItem(itemGO, itemVO);
        return item;
    }



    protected override void AddEvent()
    {
        MouseClickEvent.Get(confirmBtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
        MouseClickEvent.Get(closeBtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
        MouseClickEvent.Get(cancelBtn).onClick = new MouseClickEvent.MouseClick(OnBtnClicked);
    }

    private void OnBtnClicked(GameObject source)
    {
        // Any of the three buttons hides the guide before the click is forwarded.
        guide.SetActive(false);
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        base.Show(isShow);
        if (isShow)
        {
            // The list is hidden and scrolled to the top first. It reappears only once the cache
            // is found fresh or a fetch completes.
            clipView.Show(false);
            clipView.ScrollValue = 0f;

            if (helperDic == null || refresh)
            {
                GetHelperDic();
            }
            else
            {
                // Estimates the current server time by shifting local UTC ticks by the offset
                // between serverTicks and localTicks. For example, if server ticks were 100 ahead
                // when recorded, 100 ticks are added to now.
                var dtNow = new System.DateTime(System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
                var ts = dtNow - dataServerTime;
                if (ts.TotalMinutes > 30)
                {
                    GetHelperDic();
                }
                else
                {
                    clipView.Show(true);
                }
            }

        }

    }
    void GetHelperDic()
    {
        UITool.ShowLoading(true);
        Cmds1.GetHelperList((data) =>
        {
            UITool.ShowLoading(false);
            helperDic = data;
            // The fetch time is taken from serverTicks as stored, and the next show compares it
            // with the estimated server time.
            dataServerTime = new System.DateTime(UIDataManager.Instance.serverTicks);
            GetHelpList();
            clipView.ResetAllItem(helpList);
            clipView.Show(true);

            // refresh is cleared only inside the callback, so a fetch that never returns leaves it
            // set and the next show fetches again.
            if (refresh)
            {
                refresh = false;
            }
        });
    }

    /// <summary>
    /// Flattens the dictionary into helpList with key 1 entries first, each marked relation 1, then
    /// key 0 entries unchanged. Any other keys are ignored. The marking changes the FriendInfo
    /// objects inside the cached dictionary.
    /// </summary>
    private void GetHelpList()
    {
        helpList.Clear();
        if (helperDic != null)
        {
            if (helperDic.ContainsKey(1) && helperDic[1] != null)
            {
                var g = helperDic[1];
                {
                    for (int i = 0, imax = g.Count; i < imax; i++)
                    {
                        g[i].relation = 1;
                    }
                }
                helpList.AddRange(g);
            }
            if (helperDic.ContainsKey(0) && helperDic[0] != null)
            {
                helpList.AddRange(helperDic[0]);
            }
        }


    }

}
