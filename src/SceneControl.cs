/*
 * Drives scene changes by way of the Load scene. The public load methods record the target in
 * loadingLevel and load Load asynchronously. OnLevelWasLoaded then frees old resources and fetches
 * the resource group for that target, and RealLoadLevel loads the target once the group arrives.
 * Arriving in MainScene runs SceneMainReady, which restores music, shows the main UI and reopens
 * the view matching battleType. Arriving in Fight instantiates the stage prefab from the chapter's
 * scene bundle. The component lives on a persistent GameObject, so currLevel, loadingLevel,
 * battleType, musicVolume and the pending callback carry across scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class SceneControl : MonoBehaviour
{
    public const string SCENE_LOAD = "Load";
    public const string SCENE_FIGHT = "Fight";
    public const string SCENE_MAIN = "MainScene";
    public const string SCENE_GAME_START = "GameStart";

    private static SceneControl instance;

    /// <summary>
    /// Lazily creates a persistent GameObject carrying this component on first access, so later
    /// calls share one object across scene loads.
    /// </summary>
    public static SceneControl Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("SceneController");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<SceneControl>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 当前场景名称
    /// </summary>
    public string currLevel = string.Empty;

    /// <summary>
    /// 正在加载的场景名称
    /// </summary>
    public string loadingLevel = string.Empty;

    /// <summary>
    /// 资源列表
    /// </summary>
    private List<string> resList = new List<string>();

    //进入FIGHT前，上个场景打开的界面状态
    private bool _openLastView = false;
    public bool openLastView
    {
        get { return _openLastView; }
        set { _openLastView = value; }
    }
    //上个场景的音乐音量
    private float musicVolume = 1f;

    //进入战斗需要打开的界面类型
    public BattleType battleType;

    public List<string> heroList;

    /// <summary>
    /// Runs once the fight is ready. Unless in SHOWGAME mode, it plays fight music at 80% of the
    /// saved volume (1.0 gives 0.8). It then closes whichever progress bar LoadFightLevel opened,
    /// runs the pending callback and, half a second later, releases the loaded resource group.
    /// </summary>
    public void SceneFightReady()
    {
        if (GameManager.GAMEMODE != GameManager.GameMODE.SHOWGAME)
        {
            AudioTool.PlayMusic("Fight.mp3");
            AudioTool.musicVolume = (musicVolume * 0.8f);
        }

        switch (battleType)
        {
            case BattleType.Boss:
                BigBossBar.Instance.Close();
                break;
            default:
                ProgressBar.Instance.Close();
                break;
        }

        if (loadLevelCallBack != null)
            loadLevelCallBack();

        StartCoroutine(UnloadAssetBundle());
    }

    /// <summary>
    /// Entry after login: registers the main mediators first, then stops if a logout is flagged.
    /// Otherwise it saves the current volume, shows progress and runs Enter, reading config data by
    /// coroutine first if it has not been read yet.
    /// </summary>
    public void GameStartEnter()
    {
        StartupCommand.Instance.RegisterOtherMediators();
        if (DataSource.LoginOut) return;

        HeartChek.Instance.Init();

        musicVolume = AudioTool.musicVolume;
        ProgressBar.Instance.Show();

        if (!DataReader.hasRead)
        {
            StartCoroutine(DataReader.ReadDataByVersion(Enter));
        }
        else
        {
            Enter();
        }

        // The guide step is the larger of the local and server values; for example, local 5 and
        // server 9 give 9, which is at least 8, so the new-player guide is switched off.
        int localGuideStep = Mathf.Max(UIDataManager.Instance.localGuideStep, UIDataManager.Instance.role.RoleInfo.TutorialStep);
        UIDataManager.Instance.localGuideStep = localGuideStep;
        if (UIDataManager.Instance.localGuideStep >= 8)
        {
            DataSource.newguide = false;
        }


    }

    /// <summary>
    /// Marks data as read and fetches notices, keeping the unread ones of type 0 in
    /// Global.NoticeConfigList. It then closes login, prepares the bag and role info and loads the
    /// main UI.
    /// </summary>
    void Enter()
    {
        if (DataSource.LoginOut) return;

        DataReader.hasRead = true;

        ProgressBar.Instance.Update(0.98f);
        Cmds1.GetNoticeList(delegate(List<NoticeConfig> noticeList)
        {
            UIDataManager.Instance.NoticeConfigList = noticeList;

            foreach (NoticeConfig nc in noticeList)
            {
                if (nc.IsRead == false && nc.Type == 0)
                {
                    Global.NoticeConfigList.Add(nc);
                }
            }

            LoginMediator.Instance.Destory();

            ProgressBar.Instance.Update(0.94f);
            UIDataManager.Instance.InitBag();
            Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
            NewGuildManager.Instance.InitData();
            LoadUILevel();
        });
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    public void LoadUILevel(LoadLevelCallBack callBack = null)
    {
        // A logout in progress stops the load; otherwise the Main scene becomes the target and the
        // callback is held until SceneMainReady runs it.
        if (DataSource.LoginOut) return;

        AudioTool.MainScene = true;
        loadLevelCallBack = callBack;
        loadingLevel = SCENE_MAIN;
        ProgressBar.Instance.Show();
        Application.LoadLevelAsync(SCENE_LOAD);
    }

    //断线处理
    public void LoadStartLevel()
    {
        string lastLoadingLevel = loadingLevel;
        loadingLevel = string.Empty;//loadingLevel在OnLevelWasLoaded会使用，防止异步竞争
        UIManager.Instance.UnRegisterAllDisplay(true);
        // With battleType Start the Load scene skips its resource cleanup, and with loadingLevel
        // empty RealLoadLevel loads no further level.
        Instance.battleType = BattleType.Start;
        UIDataManager.Instance.ClearAccountData();//清数据

        if (lastLoadingLevel == SceneControl.SCENE_FIGHT)
        {
            AudioTool.musicVolume = musicVolume;
            AudioTool.PlayMusic("MainScene.mp3");
        }
        Application.LoadLevelAsync(SCENE_LOAD);
    }

    /// <summary>
    /// 加载战斗场景
    /// </summary>
    public void LoadFightLevel(int chapter, int stage, SceneControl.LoadLevelCallBack callBack = null)
    {
        // Saves the main-scene volume for later restoration and sets openLastView so
        // SceneMainReady reopens the view for battleType after the fight; Boss fights show
        // BigBossBar instead of ProgressBar.
        AudioTool.MainScene = false;
        musicVolume = AudioTool.musicVolume;
        openLastView = true;
        loadLevelCallBack = callBack;

        this.chapter = chapter;
        this.stage = stage;
        loadingLevel = SCENE_FIGHT;
        if (battleType == BattleType.Boss)
        {
            BigBossBar.Instance.Show();
        } 
        else
        {
            ProgressBar.Instance.Show();
        }
        Application.LoadLevelAsync(SCENE_LOAD);
    }

    /// <summary>
    /// 场景加载完毕调用
    /// </summary>
    /// <param name="level"></param>
    private void OnLevelWasLoaded(int level)
    {
        currLevel = Application.loadedLevelName;

        switch (currLevel)
        {
            case SCENE_MAIN:
                StartCoroutine(SceneMainReady());
                StatisticsManager.Instance.IntoGame();
                break;
            case SCENE_LOAD:
                // Unless battleType is Start, drops the cached resources (keeping the two music
                // files), clears the card texture cache and forces unused assets and garbage to be
                // collected before the next group loads.
                if (battleType != BattleType.Start)
                {
                    List<string> preResList = new List<string>();
                    preResList.Add(Config.GetMusicPath("Fight.mp3"));
                    preResList.Add(Config.GetMusicPath("MainScene.mp3"));
                    ResManager.Instance.RemoveAllRes(preResList);
                    //降帧占位图
                    TextureManager.Instance.cardHD.ClearCache();
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }

                ProgressBar.Instance.Update(0.2f);
                if (loadingLevel == SCENE_FIGHT)
                {
                    StatisticsManager.Instance.IntoFightLoading();
                    UIManager.Instance.UnRegisterAllDisplay(true);

                    resList.Clear();
                    resList.Add(Config.GetMusicPath("Fight.mp3"));
                    sceneRes = Config.GetScenePath(chapter);
                    resList.Add(sceneRes);
                    // The fight group is the fight music plus the chapter's scene bundle, whose
                    // path sceneRes keeps for the Fight branch below; progress goes to BigBossBar
                    // for Boss fights.
                    ResTool.GetGroupRes(resList.ToArray(), "正在努力加载场景文件...", RealLoadLevel, (battleType == BattleType.Boss) ? (Progress)BigBossBar.Instance : ProgressBar.Instance);
                }
                else
                {
                    resList.Clear();
                    resList.Add(Config.GetMusicPath("MainScene.mp3"));
                    ResTool.GetGroupRes(resList.ToArray(), "正在努力加载场景文件...", RealLoadLevel, ProgressBar.Instance);
                    StatisticsManager.Instance.IntoGameLoading();

                }
                break;
            case SCENE_FIGHT:
                StatisticsManager.Instance.IntoFight();
                Log.Wsy("进入Fight场景");
                
                #region 加载场景
                // The stage prefab is instantiated only when the bundle is still cached and
                // contains the prefab named for this stage; otherwise the Fight scene loads
                // without it.
                if (ResManager.Instance.ContainsRes(sceneRes))
                {
                    AssetBundle ab = ResManager.Instance.GetRes(sceneRes).assetBundle;
                    if (ab.Contains(Config.GetScenePrefab(stage)))
                    {
                        Instantiate(ab.Load(Config.GetScenePrefab(stage)));
                    }
                }
                #endregion

                break;
        }
    }

    /// <summary>
    /// 场景初始化完毕
    /// </summary>
    IEnumerator SceneMainReady()
    {
        // A logout during loading reopens the login screen and ends this method.
        if (DataSource.LoginOut)
        {
            GameStart.Instance.kkkLogoutCallback();
            yield break;
        }
        // Sets the guide step to 20 locally and on the server, then replaces the local value with
        // the step the server returns.
        UIDataManager.Instance.localGuideStep = 20;
        Cmds1.SetTutorialStep(20, delegate(int step)
        {
            UIDataManager.Instance.localGuideStep = step;
        });
        DataSource.newguide = false;

        yield return new WaitForSeconds(.5f);

        AudioTool.musicVolume = musicVolume;
        ProgressBar.Instance.Close();

        AudioTool.PlayMusic("MainScene.mp3");

        UIManager.Instance.ShowMainUI(true);
		NewGuildManager.Instance.Init();

        // In this class openLastView is set only by LoadFightLevel, so after a fight the view the
        // player left is reopened. PaTaDup sends OPEN_DUP twice, first with the tower tab, then
        // with the prize tab.
        if (openLastView)
        {
            switch (battleType)
            {
                case BattleType.Level:
                    Facade.Instance.SendNotification("OPEN_BATTLE");
                    break;
                case BattleType.Challenge:
                    Facade.Instance.SendNotification("OPEN_CHALLENGE");
                    break;
                case BattleType.TimeLimitDup:
                    Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                    break;
                case BattleType.Experience:
                    Facade.Instance.SendNotification("OPEN_EXPERICENCE_VIEW");
                    break;
                case BattleType.FIELD:
                    Facade.Instance.SendNotification("OPEN_NATIONAL_VIEW");
                    break;
                case BattleType.PaTaDup:
                    Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                    Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.DupPrize);
                    break;
            }
        }

        if (loadLevelCallBack != null)
        {
            loadLevelCallBack();
        }

        if (UIDataManager.Instance.stageClearRecord == null)
        {
            Cmds1.GetMapStarList(delegate(StageClearRecordConfig param)
            {
                UIDataManager.Instance.stageClearRecord = param;
                ProgressBar.Instance.Update(0.96f);
            });
        }

        //没屏蔽的渠道，请求活动roleinfo
        if (DataSource.RefreshRoleInfo)
        {
            Cmds1.GetNewRoleInfo(delegate(RoleInfo data)
            {
                UIDataManager.Instance.role.RoleInfo = data;
                Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
            });
        }

    }

    /// <summary>
    /// Waits half a second before removing every resource in resList, the group last loaded in the
    /// Load scene.
    /// </summary>
    IEnumerator UnloadAssetBundle()
    {
        yield return new WaitForSeconds(.5f);
        ResManager.Instance.RemoveRes(resList.ToArray());
    }

    /// <summary>
    /// Callback of the resource group load. An empty loadingLevel means LoadStartLevel dropped the
    /// target, so nothing loads. A partial load shows a message whose confirm button goes back to
    /// the main UI.
    /// </summary>
    void RealLoadLevel(bool loadAll)
    {
        if (string.IsNullOrEmpty(loadingLevel)) return;
        if (loadAll)
        {
            Log.Wsy("LoadLevel: " + loadingLevel);
            Application.LoadLevelAsync(loadingLevel);
        }
        else
        {
            MsgBox.Instance.Show(BoxCallback, "提示", "敌人都回家吃饭了，请稍后再来挑战", "确定");
        }
    }

    void BoxCallback(bool result)
    {
        if (result) LoadUILevel();
    }

    /// <summary>
    /// Tells SceneMainReady which view to reopen and the Load scene whether to clean up; Boss also
    /// selects BigBossBar as the progress display.
    /// </summary>
    public enum BattleType
    {
        Start,      //回到启动界面
        Level,      //进入关卡选择界面
        Challenge,  //3V3竞技场
        PaTaDup,    //爬塔
        TimeLimitDup,//限时副本
        WeekDup,
        Boss,       //单人
        Experience,  //经验副本
        FIELD       //国战
    }

    public delegate void LoadLevelCallBack();

    /// <summary>
    /// Set by LoadFightLevel and read when the Load and Fight scenes arrive.
    /// </summary>
    private string sceneRes;
    private int chapter;
    private int stage;
    LoadLevelCallBack loadLevelCallBack;
}
