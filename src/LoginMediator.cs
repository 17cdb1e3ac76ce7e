/*
 * Mediator that runs the login flow: choosing a server, signing in by account or through the
 * kkkLogin SDK path, entering an activation code, naming a new role, and routing into the game.
 * Init loads the server list from XML and sorts it, and the last used server is restored from
 * PlayerPrefs. Login proceeds as a chain of callbacks (UserLogin, LoginSuccess, CheckRoleInfo,
 * GetRoleInfoSuccess, tablentback) that ends in GameEnter. GameEnter picks the tutorial fight, the
 * first-card selection or the main city from the tutorial step. The isLogining flag blocks the
 * button handlers during requests and drives the loading indicator, and DataSource.LoginOut stops
 * the chain at several steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class LoginMediator : BaseMediator
{

    public const string MEDIATOR_NAME = "LoginMediator";
    public bool firstLogin;
    private LoginView.Tab currTab;
    private string userName;
    public bool sex;
    private int Lv = 0;
    private ServerVO _currServer;
    /// <summary>
    /// Setting the server also updates the start view's label, the global server address, the
    /// statistics server id and the resource URL, so view must already exist.
    /// </summary>
    public ServerVO currServer
    {
        get { return _currServer; }
        set
        {
            _currServer = value;
            view.loginStartView.currServerName = _currServer.name;
            Global.ServerSource = _currServer.IP;
            StatisticsManager.Instance.serverId = _currServer.id;
            ResManager.Instance.netDataPath = value.ResURL;
        }
    }

   

    private LoginView view;

    private Dictionary<string, object> serverConfig;
    private List<ServerVO> serverList;


    private bool _isLogining;
    /// <summary>
    /// Each set shows or hides the loading indicator to match, so a path that sets it true must
    /// clear it when the request ends.
    /// </summary>
    public bool isLogining
    {
        get { return _isLogining; }
        set
        {
            _isLogining = value;
            UITool.ShowLoading(_isLogining, true);
        }
    }

    /// <summary>
    /// PlayerPrefs key for the last used server id; GetServerList reads it and GetRoleInfoSuccess
    /// writes it.
    /// </summary>
    private string cacheServerKey;
    /// <summary>
    /// Stays false until GetServerList finishes, and until then the Server button shows a message
    /// instead of the list.
    /// </summary>
    private bool HasGetServeList = false;

    public LoginMediator() : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.Fourth;
        // Registers AnalysisXmlNode so each node of the server list XML is turned into a ServerVO.
        XmlManager.Instance.Regsiter("Res/Xml/ServerList.xml", "Server_id", AnalysisXmlNode);
    }
    public static readonly LoginMediator Instance = new LoginMediator();

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {
            "OPEN_LOGIN", "SHOWSELECT", "CLOSE_LOGIN", "UPDATE_ROLE_INFO"
        };
    }

    public override void HandleNotification(INotification notification)
    {

        switch (notification.Name)
        {
            case "OPEN_LOGIN":
                if (view != null)
                {
                    view.xuanzheBG.alpha = 0;
                }

                AudioTool.MainScene = true;
                // A null body defaults to the LoginStart tab.
                currTab = (notification.Body == null ? LoginView.Tab.LoginStart : (LoginView.Tab)notification.Body);
                if (view != null)
                {
                    view.currTab = currTab;
                }

                // Returning to the start tab also unregisters the other mediators and reloads the
                // start scene.
                if (currTab == LoginView.Tab.LoginStart)
                {
                    StartupCommand.Instance.UnRegisterAllOtherMediators();
                    SceneControl.Instance.LoadStartLevel();
                }
                OpenView();
                break;
            case "SHOWSELECT":
                currTab = LoginView.Tab.Select;
                view.currTab = currTab;
                view.xuanzheBG.alpha = 1;
                view.textBG.alpha = 0;
                OpenView();
                // The body is the first-card list that GameEnter sends. The view is used before
                // OpenView here, so it must already exist.
                view.loginselectView.showByIndex((List<FirstGetNewCardConfig>)notification.Body);
                break;
            case "CLOSE_LOGIN":
                this.CloseView();
                break;
            case "UPDATE_ROLE_INFO":
                if (UIDataManager.Instance.role == null)
                {
                    return;
                }
                // The first update while Lv is 0 only records the level. Later updates log a
                // level-up only when it changes, so going from 5 to 6 calls LevelUpdate once.
                if (Lv == 0)
                {
                    Lv = UIDataManager.Instance.role.RoleInfo.Level;
                    return;
                }
                if (Lv != UIDataManager.Instance.role.RoleInfo.Level)
                {
                    StatisticsManager.Instance.LevelUpdate();
                    Lv = UIDataManager.Instance.role.RoleInfo.Level;
                }
                break;
        }
    }

    protected override void Init()
    {
        go = UnityEngine.Object.Instantiate(GameStart.Instance.loginPrefab) as GameObject;
        UITool.AddChild(go, UITool.PanelType.Center);
        baseView = view = new LoginView(go);
        view.currTab = currTab;

        XmlManager.Instance.GetVO("Res/Xml/ServerList.xml", "[...]", GetServerList);

        recordLast = false;
        base.Init();
    }

    private System.Object AnalysisXmlNode(Dictionary<string, string> dicBody)
    {
        return new ServerVO(dicBody);
    }

    private void GetServerList(System.Object data)
    {
        serverConfig = data as Dictionary<string, object>;
        serverList = new List<ServerVO>();
        foreach (object value in serverConfig.Values)
        {
            serverList.Add(value as ServerVO);
        }
        serverList.Sort(ServerVO.Sort);

        cacheServerKey = "Server_";
        // No saved key means a first login, which defaults to the first sorted server.
        firstLogin = !PlayerPrefs.HasKey(cacheServerKey);
        if (firstLogin)
        {
            currServer = serverList[0];
            view.serverListView.SetData(null, serverList);
        }
        else
        {
            string serverKeyCache = PlayerPrefs.GetString(cacheServerKey);
            // A saved id that is missing from the current config also falls back to the first
            // server.
            currServer = (serverConfig.ContainsKey(serverKeyCache) ? serverConfig[serverKeyCache] as ServerVO : serverList[0]);
            view.serverListView.SetData(currServer, serverList);
        }
        HasGetServeList = true;
    }




    protected override void AddEvent()
    {
        view.accountLoginView.onClickBtn = OnAccountLoginBtnClicked;
        view.loginStartView.onClickBtn = OnLoginStartBtnClicked;
        view.serverListView.SetOnClickBtn(OnServerListBtnClicked);
        view.registerNameView.onClickBtn = OnRegisterNameBtnClicked;
        view.activationCodeView.onClickBtn = OnActiveiCodeBtnClicked;
    }


    private void OnLoginStartBtnClicked(string btnName)
    {
        if (isLogining)
        {
            return;
        }
        switch (btnName)
        {
            case "Server":
                if (HasGetServeList == true)
                {
                    view.ShowTab(LoginView.Tab.ServerList);
                }
                else
                {
                    UITool.ShowFloatMsg("加载服务器配置中...");
                }
                break;
            case "GameEnter":
                DataSource.hasSelectServer = true;
                // In SDK mode the SDK screen is shown until its callback has returned, and after
                // that the stored user id and platform id log in directly.
                if (GameStart.Instance.kkkLogin)
                {
                    if (!DataSource.hasKKKLoginBack)
                    {
                        GameStart.Instance.ShowKKKLogin();
                    }
                    else
                    {
                        UserLogin(StatisticsManager.Instance.UserId,int.Parse(StatisticsManager.Instance.Plat_Id));
                    }
                }
                else
                {
                    view.ShowTab(LoginView.Tab.AccountLogin);
                }
                break;
        }
    }


    private void OnServerListBtnClicked(object info)
    {
        ServerVO server = info as ServerVO;
        currServer = server;
        view.ShowTab(LoginView.Tab.LoginStart);
    }

    private void OnAccountLoginBtnClicked(string btnName)
    {
        if (isLogining)
        {
            return;
        }
        switch (btnName)
        {
            case "Login":
                if (String.IsNullOrEmpty(view.accountLoginView.account.value))
                {
                    UITool.ShowFloatMsg("请输入账号");
                    return;
                }
                UserLogin(view.accountLoginView.account.value, int.Parse(StatisticsManager.Instance.Plat_Id));
                break;
            case "Register":

                break;
        }
    }

    private void OnRegisterNameBtnClicked(string btnName)
    {
        if (isLogining)
        {
            return;
        }
        switch (btnName)
        {
            case "Login":
                if (String.IsNullOrEmpty(view.registerNameView.name.value))
                {
                    UITool.ShowFloatMsg("请输入名称");
                    return;
                }
                else if (view.registerNameView.name.value.Length>4)
                {
                    UITool.ShowFloatMsg("名字长度不能超过4");
                    return;
                }
                isLogining = true;
                // sex false (Man) is sent as "1" and true (Female) as "0", and a success continues
                // straight into GameEnter.
                Cmds1.MakeNick(view.registerNameView.name.value, sex ? "0" : "1", (nick) =>
                {
                    UIDataManager.Instance.role.Nick = nick;
                    UIDataManager.Instance.role.Sex = sex;
                    isLogining = false;
                    GameEnter();
                }, (errorStr) =>
                {
                    // On error only the busy flag is cleared, leaving the name tab open for
                    // another try.
                    isLogining = false;
                });
                break;
            case "RandomName":

                break;
            case "Man":
                sex = false;
                break;
            case "Female":
                sex = true;
                break;
        }
    }

    private void OnActiveiCodeBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "ActivationCodBtn":
                // Compared with string.Empty, not null, so only empty label text is rejected.
                if (view.activationCodeView.inputLab.text == string.Empty)
                {
                    UITool.ShowFloatMsg("请输入激活码");
                    return;
                }
                UserCode userCode = new UserCode();
                userCode.UserId = UIDataManager.Instance.user._id;
                userCode.Code = view.activationCodeView.inputLab.text;
                isLogining = true;
                // No error callback is passed, and isLogining stays true until the role checks
                // that follow clear it.
                Cmds1.UseLoginActivationCode(userCode, (callback) =>
                {
                    CheckRoleInfo();
                    StatisticsManager.Instance.LogActive();
                });
                break;
        }

    }

    /// <summary>
    /// Asks the server whether the game is open. The reply is stripped of quotes and split on
    /// commas, and its first part must parse as a bool. For example, "false,text" shows "text" as a
    /// message.
    /// </summary>
    IEnumerator CheckServer()
    {

        Log.Wsy("serverlist:" + Global.ServerSource);
        WWW www = new WWW(Global.ServerSource+"/api/user/IsGameStart");
        yield return www;
        // Cleared before the result is checked so both outcomes hide the loading indicator.
        isLogining = false;
        if (www.error != null)
        {
            UITool.ShowFloatMsg("请求失败");
            yield break;
        }
        else
        {
            string backTxt = www.text.Replace("\"", String.Empty);
            Log.Wsy("CheckServer:"+backTxt);
            string[] backTxtArr = backTxt.Split(',');
            bool state = bool.Parse(backTxtArr[0]);
            if (state)
            {
                if (GameStart.Instance.kkkLogin)
                {
                    GameStart.Instance.ShowKKKLogin();
                }
                else
                {
                    view.ShowTab(LoginView.Tab.AccountLogin);
                }
            }
            else
            {
                UITool.ShowFloatMsg(backTxtArr[1]);
                yield break;
            }
        }
    }
    //这是sdk 登陆的入口
    public void UserLogin(string userName,int num)
    {
        // Reset before the busy check, so a new login attempt clears an earlier logout.
        DataSource.LoginOut = false;
        this.userName = userName;
        if (isLogining)
        {
            return;
        }
        // With no cached user, log in by device. With one, go to the role checks if it is
        // activated or activation is not needed, otherwise show the activation-code tab.
        if (UIDataManager.Instance.user == null)
        {

            isLogining = true;
            Cmds1.LoginByDevice(userName,num, LoginSuccess, (error) =>
            {
                UITool.ShowMsgBox(error);
                isLogining = false;
            });
        }
        else if (UIDataManager.Instance.user.IsActivation || !GameStart.Instance.needActive)
        {
            CheckRoleInfo();
        }
        else
        {
            isLogining = false;
            view.ShowTab(LoginView.Tab.ActiveCode);
        }
    }
    //用户账号登录成功
    private void LoginSuccess(User user)
    {
        Log.Cly(string.Format("返回登陆成功"), "");
        UIDataManager.Instance.user = user;
        if (user.IsActivation || !GameStart.Instance.needActive)
        {
            isLogining = false;
            CheckRoleInfo();
        }
        else
        {
            isLogining = false;
            view.ShowTab(LoginView.Tab.ActiveCode);
        }
    }

    //检查角色信息
    private void CheckRoleInfo()
    {
        if (DataSource.LoginOut)
        {
            return;
        }
        // A cached role skips the request and goes straight to GetRoleInfoSuccess.
        if (UIDataManager.Instance.role == null)
        {
            isLogining = true;
            Cmds1.GetRoleInfo(UIDataManager.Instance.user._id, GetRoleInfoSuccess, (error) =>
            {
                isLogining = false;
            });
        }
        else
        {
            GetRoleInfoSuccess(UIDataManager.Instance.role);
        }
    }
    //获取角色信息成功
    private void GetRoleInfoSuccess(Role role)
    {
        if (DataSource.LoginOut)
        {
            return;
        }
        //记住此服务器的登陆信息
        PlayerPrefs.SetString(cacheServerKey, currServer.id);
        // Saved only after the role loads, so a failed login keeps the previous server as the
        // default.
        PlayerPrefs.SetString("Account", userName);

        UIDataManager.Instance.role = role;
        StatisticsManager.Instance.PlayerLogin();
        Log.Wsy(string.Format("GetRoleInfo: Role id= {0}, Name={1} TutorialStep={2}", role._id, role.Nick, role.RoleInfo.TutorialStep));
        if (UIDataManager.Instance.localGuideStep > 6)
        {
            DataSource.newguide = false;
        }

        // In SDK mode the role id, nick, level, a fixed 0 and the server name are passed to the
        // Android GameSdk class as one comma-separated string.
        if (GameStart.Instance.kkkLogin)
        {
            string serveName = currServer != null ? currServer.name : string.Empty;

            Debug.Log("dev:quasaliaLogin");
            using (var _javaClass = new AndroidJavaClass(Global.PackageForAndroid + ".GameSdk"))
            {
                string message = string.Format("{0},{1},{2},{3},{4}", role._id, role.Nick, role.RoleInfo.Level, 0, serveName);
                _javaClass.CallStatic("LoginDataForSdk", new object[] { message });
            }
        }


        // This placeholder nick marks a role that has not been named, so the name tab is shown
        // instead of entering the game.
        if (role.Nick == "未命名")
        {
            isLogining = false;
            view.ShowTab(LoginView.Tab.RegisterName);
            UIDataManager.Instance.newUser = true;
        }
        else
        {
            // Talents are fetched only when none are cached, and tablentback stores them on the
            // role and then enters.
            if (UIDataManager.Instance.Talents == null || UIDataManager.Instance.Talents.Count == 0)
            {
                Cmds1.GetTalents(UIDataManager.Instance.role._id, tablentback, (error) =>
                {
                    isLogining = false;
                });
            }
            else
            {
                GameEnter();
            }
        }
    }
    private void tablentback(List<TalentSimpleConfig> talent)
    {
        if (DataSource.LoginOut)
        {
            return;
        }
        UIDataManager.Instance.role.Talents = talent;
        GameEnter();
    }
    //进入游戏 
    private void GameEnter()
    {
        isLogining = false;
        // The tutorial step picks the destination: 0 or less loads the tutorial fight, 1 or 2
        // fetch the first-card list for the SHOWSELECT tab, and 3 or more enter the main city.
        int step = UIDataManager.Instance.role.RoleInfo.TutorialStep;
        Debug.Log("当前的新手步骤为" + step);
        if (step <= 0)
        {
            //新手引导
            GameManager.GAMEMODE = GameManager.GameMODE.SHOWGAME;

            SceneControl.Instance.LoadFightLevel(SetShowGame.Chapter, SetShowGame.Stage);
        }
        else if (step < 3)
        {
            //新手引导
            UITool.ShowLoading(true);
            Cmds1.GetFirstGetNewCardList((list) =>
            {
                UITool.ShowLoading(false);
                PureMVC.Patterns.Facade.Instance.SendNotification("SHOWSELECT",list);
            });
        }
        else
        {
            //主城
            SceneControl.Instance.GameStartEnter();
        }
    }
}
