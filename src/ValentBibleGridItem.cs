/*
 * Shows one KillBookConfig as an exchange entry with its name, talent points and a button.
 * AddEvent binds the button to OnBtnClicked, which checks the role's SP against GetTalent and
 * sends Cmds1.ExchangeKBookToSp. The reply replaces RoleInfo and merges the rewarded books into
 * role.KillBooks. It then rewrites their counts, drops those reported at zero, and raises the
 * UPDATE_ROLE_INFO notification.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ValentBibleGridItem : BaseItem
{

    public StringDelegate onClickBtn;
    public KillBookConfig vo;
    private UISprite iconSprite;
    private UILabel name;
    private UILabel valentNum;
    private GameObject valentBtn;

    public ValentBibleGridItem(GameObject go, object itemVO)
        : base(go, itemVO)
    {
        toggleEnabled = false;
    }

    protected override void InitStatic()
    {
        base.InitStatic();

        Transform t = mTrans.Find("Icon");
        if (t != null)
        {
            iconSprite = t.GetComponent<UISprite>();
        }

        // The children sit under Detials/Item1 to Item3; a missing one leaves its field null.
        t = mTrans.Find("Detials/Item1/Name");
        if (t != null)
        {
            name = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("Detials/Item2/Label");
        if (t != null)
        {
            valentNum = t.GetComponent<UILabel>();
        }
        t = mTrans.Find("Detials/Item3/Button");
        if (t != null)
        {
            valentBtn = t.gameObject;
        }
    }

    protected override void UpdateItemVO(object itemVO)
    {
        vo = itemVO as KillBookConfig;
        base.UpdateItemVO(itemVO);
    }

    public override void Update()
    {
        // With no value nothing is cleared, so the cell keeps what it last drew.
        if (vo != null)
        {
            if (name != null)
            {
                name.text = vo.ForTalent + "天赋珠";
            }
            if (valentNum != null)
            {
                valentNum.text = "天赋点：" + vo.ToTalent;
            }
            UITool.SetCardIcon("T" + vo._id, iconSprite);
        }
    }
    //绑定事件
    protected override void AddEvent()
    {

       MouseClickEvent.Get(valentBtn).onClick = OnBtnClicked;
    }
    private bool isLoading;
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="source">事件发起者</param>
    private void OnBtnClicked(GameObject source)
    {
        // Dispatches on the clicked object's name; only the child named Button is handled.
        switch (source.name)
        {
             
            case "Button":
                {
                    // The exchange is refused locally, with no request sent, when SP is below
                    // vo.GetTalent.
                    if (UIDataManager.Instance.role.RoleInfo.SP < vo.GetTalent)
                    {
                        UITool.ShowFloatMsg("兑换失败，天赋点不足");
                        return;
                    }

                    Cmds1.ExchangeKBookToSp(vo._id, (list) =>
                    {

                        // A null reply changes nothing.
                        if (list != null)
                        {
                            UIDataManager.Instance.role.RoleInfo = list.roleInfo;
                            // Each rewarded talent gets a config entry when the role has none for
                            // it, or when its existing entry has a count of 0 or less; in that
                            // second case a further entry is appended beside the old one.
                            foreach (var killBookConfig in list.RewardKillBooks)
                            {
                                if (UIDataManager.Instance.role.KillBooks.Find(c => c.ForTalent == killBookConfig.BookForTalent) == null)
                                {
                                    UIDataManager.Instance.role.KillBooks.Add(UIDataManager.Instance.GetKillBookConfig(killBookConfig.BookForTalent));
                                }
                                else if (UIDataManager.Instance.role.KillBooks.Find(c => c.ForTalent == killBookConfig.BookForTalent).Count <= 0)
                                {
                                    UIDataManager.Instance.role.KillBooks.Add(UIDataManager.Instance.GetKillBookConfig(killBookConfig.BookForTalent));
                                }

                            }
                            List<KillBookConfig> killBooks = new List<KillBookConfig>();
                            for (int i = 0; i < UIDataManager.Instance.role.KillBooks.Count; i++)
                            {
                                var kill = UIDataManager.Instance.role.KillBooks[i];
                                // A book is added once, unless a matching reward entry reports it
                                // at zero.
                                bool dropped = false;
                                // Count is set from each matching nonzero reward entry, so the
                                // last one wins; a zero entry drops the book even when an earlier
                                // entry already set its count.
                                foreach (var killBookConfig in list.RewardKillBooks)
                                {
                                    if (kill.ForTalent == killBookConfig.BookForTalent)
                                    {
                                        if (killBookConfig.BookCount == 0)
                                        {
                                            dropped = true;
                                            break;
                                        }
                                        kill.Count = killBookConfig.BookCount;
                                    }
                                }
                                if (!dropped)
                                {
                                    killBooks.Add(kill);
                                }
                               
                            }

                          

                            // Replacing the list is what removes the dropped books from the role.
                            UIDataManager.Instance.role.KillBooks = killBooks;

                            PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
                            UITool.ShowFloatMsg("兑换成功");
                        }
                    }, error =>
                    {
                        // On error, the loading display is updated with isLoading false, and no
                        // message is shown.
                        isLoading = false;
                        UITool.ShowLoading(isLoading, true);
                    });
                }
                break;
        }
    }
}
