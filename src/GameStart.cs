using LitJson;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using VersionControl;


/// <summary>
/// 主程序入口
/// </summary>
public class GameStart : MonoBehaviour
{
    private Vector2 currScreen, newScreen;
    public delegate void DelegateUpdate(float time, float deltaTime);
    protected static List<DelegateUpdate> updateList = new List<DelegateUpdate>();
    public static GameStart Instance;
    public static GameObject container;
    public GameObject loginPrefab;
    public bool debug = true;           //调式开关
    public bool needActive = true;
    public bool autoUpdate = true;
    public bool kkkLogin = false;//3kk渠道登陆
    public bool isSendError = false; //发送错误日志开关
    public static float curTime;
	int h;

    void Awake()
    {
        StatisticsManager.Instance.Startup_times = System.DateTime.UtcNow.Ticks;
       Instance = this;
        Application.targetFrameRate = 60;                 //设置帧率
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        container = this.gameObject;                                    //以便于进入场景时获取这个GAMEOBJECT
        DontDestroyOnLoad(container);                                   //不随场景切换而销毁      
        GameObject UI_Root = GameObject.Find("UI_Root");
        DontDestroyOnLoad(UI_Root);
        UITool.Init(UI_Root);
        AudioSource cameraAudioSource = container.GetComponent<AudioSource>();//获取用于播放音乐的AudioSource
        AudioSource uiAudioSource = UI_Root.GetComponent<AudioSource>();
        AudioTool.Init(cameraAudioSource, uiAudioSource);

        InitResManager();

        //Debug开关
        if (debug)
        {
            UITool.panel = GUIDebug.Get(container);
            Application.RegisterLogCallback(ProcessExceptionReport);
        }

        MyFacade.Init();
        Facade.Instance.SendNotification("StartupCommand", autoUpdate);
        Facade.Instance.SendNotification("OPEN_LOGIN");

        ExchangeBase.errorCallBack = ErrorCallBack;
        ExchangeBase.carrier = this;
        StatisticsManager.carrier = this;

		//强制高度+平台过滤
		h = GetUIRootHeight();
        if(UITool.uiRoot.manualHeight != h)
		{
            UITool.uiRoot.manualHeight = h;
			UITool.uiRoot.maximumHeight = h;
			UITool.uiRoot.minimumHeight = h;
		}
		//所有平台都加入大小适配 20140821
		UICamera.onScreenResize += ScreenResize;

        if (isSendError)
            Application.RegisterLogCallback(LogCallback);

        if (kkkLogin)
            Invoke("showLogin", 0.3f);
    }
    void showLogin()
    {
        ShowKKKLogin();
    }
    /// <summary>
    /// 发送日志
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="stackTrace"></param>
    /// <param name="type"></param>
    public void LogCallback(string condition, string stackTrace, LogType type)
    {
        //过滤互联网日志
        if (type == LogType.Error || type == LogType.Exception)
        {
            string message = condition + "\n" + stackTrace;
            Cmds1.HandleErrorLog(message, delegate(bool result) { }, null);
        }
    }

    void OnGUI()
    {
        //添加不响应到debuglog.finish
        UnityEngine.GUI.Label(new Rect(-20, -20, 50, 50), ".");
    }

    void Update()
    {
        for (int i = 0; i < updateList.Count; i++)
        {
            try
            {
                DelegateUpdate item = updateList[i];
                item(Time.time, Time.deltaTime);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        curTime = Time.time;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MsgBox.Instance.show)
            {
                MsgBox.Instance.Show(false);
                return;
            }

            //判断有没有正在打开窗口
            if (UIManager.Instance.UnRegisterLastDisplay(false))
            {
                return;
            }

            if (Instance.kkkLogin)
            {
                AndroidJavaClass akjc = new AndroidJavaClass(Global.PackageForAndroid + ".GameSdk");
                akjc.CallStatic("LogoutFromGame");


                StatisticsManager.Instance.AccountLogin();
            }
            else
            {
                MsgBox.Instance.Show(
                    delegate(bool exit)
                    {
                        if (exit)
                        {
                            Application.Quit();
                        }
                    },
                    "提 示",
                    "确定退出游戏？",
                    "确 定",
                    "取 消",
                    true
                );
            }
        }
    }

    void OnApplicationQuit()
    {
        UIDataManager.Instance.SaveBattleConfig();
        AudioTool.SaveVolumeSetting();
    }

    public void SetNoticeTip(bool isAble, bool IsUpdate)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
#if UNITY_ANDROID
            using (AndroidJavaClass akjc = new AndroidJavaClass(Global.PackageForAndroid + ".GameSdk"))
            {
                akjc.CallStatic("SetNoticeTip", isAble, IsUpdate);
            } 
#endif
        }
    }

    public bool ShowKKKLogin()
    {
        if (kkkLogin)
        {
#if UNITY_ANDROID
            using (AndroidJavaClass akjc = new AndroidJavaClass(Global.PackageForAndroid + ".GameSdk"))
            {
                akjc.CallStatic("kkkShowLoginView");
            } 
#endif
        }
        return kkkLogin;
    }
    public void kkkLogoutCallback(string data = null)
    {
        UITool.ShowLoading(false);
        DataSource.LoginOut = true;
        Facade.Instance.SendNotification("OPEN_LOGIN", LoginView.Tab.LoginStart);
        DataSource.hasSelectServer = DataSource.hasKKKLoginBack = false;
        LoginMediator.Instance.isLogining = false;
        ProgressBar.Instance.Close();
    }
    void MobileMsgHandler(string data)
    {
        Log.Cly("返回的安卓信息:" + data);
        JsonData json = (JsonData)JsonMapper.ToObject(data);
        StatisticsManager.Instance.model = json["Mtype"].ToString();
        StatisticsManager.Instance.IMEI = json["IMEi"].ToString();
        StatisticsManager.Instance.net = json["NetType"].ToString();
        StatisticsManager.Instance.operators = json["operators"].ToString();
        StatisticsManager.Instance.utma = MD5Bulider.MDString(json["IMEi"].ToString() + json["Mtype"].ToString() + json["Mac"].ToString());
    }
    void KKKKLoginCallback(string data)
    {
        Log.Cly("3k返回数据：" + data);
        DataSource.hasKKKLoginBack = true;//3k必须返回panel

        JsonData json = (JsonData)JsonMapper.ToObject(data);

        string userId = json["userId"].ToString();

        //渠道统计
        StatisticsManager.Instance.UserId = userId;
        StatisticsManager.Instance.UserName = json["platformChanleId"].ToString() + "_" + json["userId"].ToString();
        StatisticsManager.Instance.Plat_Id = json["platformChanleId"].ToString();

        if (DataSource.hasSelectServer)
        {
            LoginMediator.Instance.UserLogin(userId, int.Parse(StatisticsManager.Instance.Plat_Id));
        }
    }

    /// <summary>
    /// 异常日志处理
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="stackTrace"></param>
    /// <param name="type"></param>
    void ProcessExceptionReport(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            Log.Print("ExceptionReport:" + condition);
            Log.Print("Exception stackTrace:" + stackTrace);
        }
        else
        {
            Log.Print(condition);
        }
    }
	

    void ErrorCallBack(string error)
    {
        UITool.ShowLoading(false);
        UITool.ShowMsgBox(error);
    }
    void ScreenResize()
    {
        h = GetUIRootHeight();
        UITool.uiRoot.manualHeight = h;
        UITool.uiRoot.maximumHeight = h;
        UITool.uiRoot.minimumHeight = h;
    }

    int GetUIRootHeight()
    {
        return (int)(1280 * Screen.height / (float)Screen.width);
    }

    void InitResManager()
    {
        string dataPath = string.Empty;
        string netDataPath = string.Empty;

        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.OSXEditor:
                dataPath = Application.dataPath + "/../ResControl/";
                netDataPath = "http://203.0.113.10:8080/ResControl/";
                break;
            case RuntimePlatform.IPhonePlayer:
                dataPath = Application.persistentDataPath + "/";
                netDataPath = "http://203.0.113.10:8080/ResControl/";
                break;
            case RuntimePlatform.Android:
                dataPath = Application.persistentDataPath + "/";
                netDataPath = "http://203.0.113.10:8080/ResControl/";
                break;
        }

        ResManager.Instance.InitPath(dataPath, netDataPath); 
    }

    public static void RegisterUpdateCallback(DelegateUpdate callback)
    {
        if (updateList.Contains(callback))
        {
            Debug.LogWarning("Main.cs, RegisterUpdateCallback: Sorry, Main's updatelist has contains this item:" + callback.ToString());
            return;
        }
        updateList.Add(callback);
    }

    public static void UnRegisterUpdateCallback(DelegateUpdate callback)
    {
        if (!updateList.Contains(callback))
        {
            Debug.LogWarning("Main.cs, UnRegisterUpdateCallback: Sorry, Main's updatelist has not contains this item:" + callback.ToString());
            return;
        }
        updateList.Remove(callback);
    }
}
