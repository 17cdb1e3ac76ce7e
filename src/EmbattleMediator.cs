/*
 * Drives the formation screen through PureMVC notifications. EmbattleMediator opens and closes an
 * EmbattleView on OPEN_EMBATTLE and CLOSE_EMBATTLE. On the three guide notifications it calls
 * addNewGuild, which reads NewGuildManager's current GuideAction to place a tutorial highlight on
 * the view and, for some steps, to enable or disable card dragging. The view forwards its close
 * button's name to OnBtnClicked, which closes this screen and sends the notification that reopens
 * the screen matching SceneControl's current battle type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using Dict = System.Collections.Generic.Dictionary<string, object>;
using Object = UnityEngine.Object;

// ReSharper disable ArrangeThisQualifier
// ReSharper disable once CheckNamespace

public class EmbattleMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "EmbattleMediator";
    /// <summary>
    /// A single shared instance, built when the class is first used.
    /// </summary>
    public static readonly EmbattleMediator Instance = new EmbattleMediator();
    private EmbattleView view;
    private List<HeroConfig> data;
    /// <summary>
    /// Set when a card with hero id 10508 is in CardItem.CList during the BATTLE_Step6 or
    /// GUILDSKILL_Step1 guide step; this class never resets it.
    /// </summary>
    bool ishuangyueying = false;
    public EmbattleMediator()
        : base(MEDIATOR_NAME)
    {
        mNotify = NotifyDef.OPEN_EMBATTLE;
        _uiLayer = UIManager.Layer.Second;
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {
            NotifyDef.OPEN_EMBATTLE,
            NotifyDef.CLOSE_EMBATTLE, NotifyDef.ADD_BATTILE_GUILD, NotifyDef.ADD_GUILD_SKILl,NotifyDef.ADD_FIGHT_GUILD
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyDef.OPEN_EMBATTLE:
                // An empty or null Type leaves lastNotify at its earlier value.
                if (!string.IsNullOrEmpty(notification.Type))
                    lastNotify = notification.Type;
                OpenView();
                break;
            case NotifyDef.CLOSE_EMBATTLE:
                CloseView();
                break;
            case NotifyDef.ADD_BATTILE_GUILD:
                // view is only created in Init, so guide notifications that arrive before the
                // screen has been opened are dropped.
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.ADD_GUILD_SKILl:
                if (view != null)
                {
                    addNewGuild();
                }
                break;
            case NotifyDef.ADD_FIGHT_GUILD:
                if (view != null)
                {
                    addNewGuild();
                }
                break;
        }
    }

    protected override void Init()
    {
        base.go = UITool.FindUIGameObject("Embattle", UITool.PanelType.Center);
        // The same EmbattleView is stored in both baseView and view, so base-class calls and this
        // class's own calls act on one object.
        this.baseView = this.view = new EmbattleView(go);
        this.recordLast = false;
        base.Init();
    }

    protected override void Update()
    {
        // Refreshes the cached bag reference from UIDataManager.
        data = UIDataManager.Instance.Bag;
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnBtnClicked;
    }

    private void OnBtnClicked(string btnName)
    {
        // During the new-player guide the button does nothing, not even closing the screen.
        if(DataSource.newguide)return;
        // The screen closes before the switch, so a battle type with no case below closes it
        // without opening any other screen.
        Close();
        switch (SceneControl.Instance.battleType)
        {
            case SceneControl.BattleType.Level:
                SendNotification(NotifyDef.OPEN_BATTLE);
                break;
            // Both dungeon battle types open the same DupView and differ only in the tab passed as
            // the notification body.
            case SceneControl.BattleType.PaTaDup:
                SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.PataDup);
                break;
            case SceneControl.BattleType.TimeLimitDup:
                SendNotification(NotifyDef.OPEN_DUP, DupView.Tab.TimeLimitDup);
                break;
            case SceneControl.BattleType.Challenge:
                SendNotification(NotifyDef.OPEN_CHALLENGE);
                break;
            case SceneControl.BattleType.Boss:
                SendNotification(NotifyDef.Open_Boss);
                break;
            case SceneControl.BattleType.Experience:
                SendNotification(NotifyDef.OPEN_EXPERICENCE_VIEW);
                break;
            case SceneControl.BattleType.FIELD:
                // FIELD sends through the global Facade instance rather than through this
                // mediator's SendNotification.
                PureMVC.Patterns.Facade.Instance.SendNotification(NotifyDef.OPEN_NATIONAL_VIEW);
                break;
          
        }
    }

    private void OnClickItem(object vo)
    {
        UITool.ShowCardDetail(vo, CardDetailView.Tab.Atlas);
    }

    void addNewGuild()
    {
        // Only one branch runs per call, picked by the current GuideAction; any action not listed
        // adds nothing.
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step4)//添加新手引导
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(510, -312), 1, 1.5f, 0, string.Empty);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step6)
        {
            // The loop stops at the first matching card.
            foreach (var card in CardItem.CList)
            {
                if (card.MyHeroId == "10508")
                {
                    ishuangyueying = true;
                    break;
                }
            }

            // Guide8's Sprite tween is given its new end point before Guide8 is activated.
            view.cachedGO.GetComponent<UiEmbattle>().Guide8.transform.Find("Sprite").GetComponent<TweenPosition>().to = new Vector3(479, 83, 0);
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(272.4132f, 4.344252f, 0), 4, 1.5f, 150, "3D UI");
            view.cachedGO.GetComponent<UiEmbattle>().Guide8.SetActive(true);
            // During this step only the last card in CardItem.CList stays draggable, and all the
            // others are disabled. IndexOf returns the first equal entry, so each card's position
            // is found by its first occurrence.
            foreach (var card in CardItem.CList)
            {
                int i = CardItem.CList.IndexOf(card);
                if (i == CardItem.CList.Count - 1)
                {
                    card.GetComponent<MyDragDrop>().enabled = true;
                }
                else
                {
                    card.GetComponent<MyDragDrop>().enabled = false;
                }
            }
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step7)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(89, -164), 1, 1.5f, 0, string.Empty);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.GUILDSKILL_Step1)
        {
            foreach (var card in CardItem.CList)
            {
                if (card.MyHeroId == "10508")
                {
                    ishuangyueying = true;
                    break;
                }
            }
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(314, -182), 1, 1.5f, 0, string.Empty);
            // Here only the last card's drag is disabled; the other cards keep whatever MyDragDrop
            // state they already had.
            foreach (var card in CardItem.CList)
            {
                int i = CardItem.CList.IndexOf(card);
                if (i == CardItem.CList.Count - 1)
                {
                    card.GetComponent<MyDragDrop>().enabled = false;
                }
            }
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.GUILDSKILL_Step2)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(-152f, -191f, 0), 2, 1.5f, 0, string.Empty);
           
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.GUILDSKILL_Step3)
        {
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(770, -403), 3, 1.5f, 0, string.Empty);
        }

        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Fighting4)
        {
            // Fighting4 places the same highlight as GUILDSKILL_Step3.
            NewGuildManager.Instance.addGuild(view.cachedGO, new Vector3(770, -403), 3, 1.5f, 0, string.Empty);
        }

    }
}

public class EmbattleView : BasePanel
{
    public List<GameObject> GuidestepList;
    public StringDelegate onClickBtn;
    public ClipView clipView;
    public UiEmbattle embattleComp;
    GameObject closeBtn;
    GameObject filterBtn;
    UILabel titleLabel;

    public EmbattleView(GameObject go) : base(go) { }

    protected override void InitStatic()
    {
        GuidestepList = new List<GameObject>();
        // Guide2/Guide_Step0 through Guide_Step4 must all exist; Transform.Find returns null for a
        // missing child, and the .gameObject access then throws.
        for (int i = 0; i < 5; i++)
        {
            GuidestepList.Add(mTrans.Find("Guide2/Guide_Step" + i).gameObject);
        }
        embattleComp = mTrans.GetComponent<UiEmbattle>();
        closeBtn = mTrans.Find("Btn_Close").gameObject;
    }

    protected override void AddEvent()
    {
        // Only the close button is wired, so onClickBtn is only ever called with that button's
        // name.
        MouseClickEvent.Get(closeBtn).onClick = OnBtnClicked;
    }

    void OnBtnClicked(GameObject source)
    {
        if (onClickBtn != null)
        {
            onClickBtn(source.name);
        }
    }

    public override void Show(bool isShow)
    {
        // Logs the current local guide step on every show and hide call.
        Debug.Log("进入布阵新手步骤为" + UIDataManager.Instance.localGuideStep);
        base.Show(isShow);
    }
}
