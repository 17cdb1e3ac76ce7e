/*
 * Drives the chat panel. It reacts to open, close and update notifications, builds a ChatView when
 * the panel is set up, and turns the view's button names into actions. Sending goes through the
 * view's ChatRom component, with the selected tab cast to an int to pick the channel. Showing and
 * hiding slide the panel with LeanTween. The guild button's visibility follows whether
 * UIDataManager holds a guild config, and checkHasGuild fetches one through Cmds1 when none is
 * cached.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using yIRC;

public class ChatMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "ChatMediator";

    /// <summary>
    /// Created when the class is first used; the constructor registers it with UIManager, so this
    /// instance is the one UIManager knows.
    /// </summary>
    public static readonly ChatMediator Instance = new ChatMediator();

    private ChatView view;
    private ChatView.Tab currTab;
    public IrcClient irc;
    public GUISkin skin;
    public string serverName = "irc.chatserver.example";
    public string userName = string.Empty;
    public string channel = "#yIRC";
    public int port = 6667;
    private string inputString = string.Empty;
  
    public ChatMediator()
        : base(MEDIATOR_NAME)
    {
        mNotify = "OPEN_CHAT";
        _uiLayer = UIManager.Layer.MainUI;
        UIManager.Instance.RegisterMainUI(this);
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> {
			"OPEN_CHAT",
			"CLOSE_CHAT",
			"UPDATE_CHAT"
		};
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_CHAT":
                // Each open starts on the world tab; Init copies currTab into the view when it
                // builds it.
                currTab = ChatView.Tab.world;

                OpenView();
                break;
            case "CLOSE_CHAT":
                if (view != null)
                {
                    showChat(false);
                }
                break;
            case "UPDATE_CHAT":
                UpdateData();
                break;
			}
    }

    protected override void Init()
    {
        go = UITool.FindUIGameObject("chat", UITool.PanelType.Center);
        // baseView and view refer to the same ChatView, so the base class and this class share one
        // view instance.
        baseView = view = new ChatView(go);
        view.currTab = currTab;
        view.InitShow();
        recordLast = false;
        base.Init();

        go.transform.localPosition = new Vector3(-284f, 2f, 13f);
    }

    protected override void AddEvent()
    {
        view.onClickBtn = OnClickBtn;
    }

    private void OnClickBtn(string btnName)
    {
        switch (btnName)
        {
            case "Send":
                // The Tab value is the channel index: world is 0 and guild is 1, matching
                // channels[0] and channels[1] in ChatRom.
                view.chatRom.sendRequest((int)view.currTab);
                // Clears the input field after sending; ChatRom reads the outgoing text from its
                // own inputTxt label.
                view.inp.value = string.Empty;
                break;
            case "Button_Hide":
                showChat(false);
                break;
            case "Button_Show":
                showChat(true);
                break;
            case "Button_Occlusion":
                // Only shows a floating message when no guild config is cached; with one cached,
                // this button does nothing here.
                if (UIDataManager.Instance.sociatyConfig == null)
                {
                    UITool.ShowFloatMsg("请先加入公会");
                }
                break;
        }
    }

    private void showChat(bool value)
    {
        // The shown positions (133, 647) and hidden positions (-844, -330) are the tween targets
        // over 0.5 seconds; InitShow in ChatView starts the panel at the hidden ones.
        if (value) {
            NGUITools.SetActive(view.sprite_Bg, true);
            NGUITools.SetActive(view.hideBtn, true);
            NGUITools.SetActive(view.showBtn, false);

            LeanTween.moveLocalX(view.sprite_Bg, 133f, .5f);
            LeanTween.moveLocalX(view.sprite, 647f, .5f);

            checkHasGuild();

            // Sets the panel depth to 5 on show; the hide branch leaves the depth as it is.
            view.cachedGO.GetComponent<UIPanel>().depth = 5;
        } else {
            NGUITools.SetActive(view.hideBtn, false);
            NGUITools.SetActive(view.showBtn, true);

            LeanTween.moveLocalX(view.sprite_Bg, -844f, .5f);
            LeanTween.moveLocalX(view.sprite, -330f, .5f);

            // On hide, the guild button follows the cached config only, without any request.
            if (UIDataManager.Instance.sociatyConfig == null) {
                NGUITools.SetActive(view.occlusionBtn, true);
            } else {
                NGUITools.SetActive(view.occlusionBtn, false);
            }
        }
    }

    protected void UpdateData()
    {
        if (view != null)
        {
        }
    }

    private void checkHasGuild()
    {
        if (UIDataManager.Instance.sociatyConfig == null) {
            // The result arrives in a callback. A non-null CreaterId counts as being in a guild,
            // and the config is cached, so later checks take the else branch without a request.
            Cmds1.GetMySociaty(data => {
                if (data.CreaterId != null) {
                    NGUITools.SetActive(view.occlusionBtn, false);
                    UIDataManager.Instance.sociatyConfig = data;
                }
                else {
                    NGUITools.SetActive(view.occlusionBtn, true);
                }
            });
        }
        else {
            NGUITools.SetActive(view.occlusionBtn, false);
        }
    }
}
