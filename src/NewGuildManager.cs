/*
 * Runs a step-by-step tutorial as a PureMVC mediator singleton. It picks guide configs from
 * UIDataManager.Instance.NewbiGuideConfigs, records progress in PlayerPrefs and on the server
 * through Cmds1.SaveNewbiGuide, and announces each step with facade notifications or
 * MainSceneManager.addNewGuild. InitData must run before Init: it registers the mediator and loads
 * the role's level, stage and local save key. Init then resumes the tutorial or starts it. Each
 * step passes through addGuildConfig, addGuild attaches the overlay to a target, and removeGuild
 * destroys it, saves progress and advances through checkNextStep, first along the FixId chain and
 * then along NextGuide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using UnityEngine;
using PureMVC.Patterns;
using System.Text;

/// <summary>
/// Holds the enums that the numeric config strings are parsed into. Each GuideAction value is its
/// group's GuideNum times 100 plus the step number, so Strength 106 gives Strength_Step1 10601.
/// </summary>
public class NewGuildConfig
{
    /// <summary>
    /// addGuildConfig casts int.Parse(config.GuideNum) to this enum. A value not listed here falls
    /// into that switch's default branch and sends nothing.
    /// </summary>
    public enum GuideNum
    {
        ZhoaMu=101,
        BATTILE=102,
        GUILDSKILL=103,
        MAINREWARD=104,
        FIGHT=105,
        Strength=106,
        EVOlE=107,
		SAM=108,
    }

    public enum GuideAction
    {
        /// <summary>
        /// Equal to 0, and returned by the GuideAction property while no config is current.
        /// </summary>
        NUll,
        Strength_Step1=10601,
        Strength_Step2=10602,
        Strength_Step3=10603,
        Strength_Step4=10604,
        Strength_Step5=10605,
        Strength_Step6=10606,
        Strength_Step7=10607,
        Strength_Step8=10608,

        ZHAOMU_Step1=10101,
        ZHAOMU_Step2=10102,
        ZHAOMU_Step3=10103,
        ZHAOMU_Step4=10104,
        ZHAOMU_Step5=10105,
        ZHAOMU_Step6=10106,

        BATTLE_Step1=10201,
        BATTLE_Step2=10202,
        BATTLE_Step3=10203,
        BATTLE_Step4=10204,
        BATTLE_Step5=10205,
        BATTLE_Step6=10206,
        BATTLE_Step7=10207,
        BATTLE_Step8=10208,

        GUILDSKILL_Step1=10301,
        GUILDSKILL_Step2=10302,
        GUILDSKILL_Step3=10303,

        EVOlE_Step1=10701,
        EVOlE_Step2=10702,
        EVOlE_Step3=10703,
        EVOlE_Step4=10704,
        EVOlE_Step5=10705,
        EVOlE_Step6=10706,
        EVOlE_Step7=10707,

        MAIN_Awards1=10401,
        MAIN_Awards2=10402,
        MAIN_Awards3=10403,

        Fighting1=10501,
        Fighting2=10502,
        Fighting3=10503,
        Fighting4=10504,
        
        SamsungReward1 = 10801,
        SamsungReward2 = 10802,
    }

    // Dicrtion codes of NewGuildManager.addGuild: 1 lays the arrow out above the target, 2 keeps
    // the prefab's own layout.
    public enum ClampMode
    {
        up = 1,
        down = 2,
    }

    public static class GuideType
    {
        public const int TipsTexture = 2;
    }

}

/// <summary>
/// A single shared instance, created by the static field below and registered with the facade in
/// InitData.
/// </summary>
public class NewGuildManager :Mediator {

    /// <summary>
    /// Runs once, through the static Instance initializer. GuidPrefat is null if Resources.Load
    /// finds no GameObject at that path.
    /// </summary>
    private  NewGuildManager(){
        GuidPrefat=Resources.Load("UI/NewGuide") as GameObject;
        newGuildDic=new Dictionary<GameObject, GameObject>();
        guildConfigAndObjDic=new Dictionary<GameObject, NewbiGuideConfig>();
    }

    public static readonly NewGuildManager Instance = new NewGuildManager();

    public const string MEDIATOR_NAME = "NewGuildManager";

    /// <summary>
    /// Static flag: addGuildConfig sets it true, and checkNextStep (at the end of the chain),
    /// PassGuild and Clear set it false.
    /// </summary>
    public static bool isGuilding = false;

    public GameObject GuidPrefat;
    /// <summary>
    /// Once PassGuild sets this to false, addGuildConfig, addGuild and checkAddNewGuild all return
    /// early. Nothing in this class sets it back to true.
    /// </summary>
    public bool CanGuild=true;
    /// <summary>
    /// Maps each target parent to the overlay instantiated under it. removeGuild uses this map to
    /// find the overlay to destroy.
    /// </summary>
    public Dictionary<GameObject,GameObject> newGuildDic;//当前新手顺序
    /// <summary>
    /// Maps each target parent to the config that was current when its overlay was attached.
    /// autoSaveToseverAndPass searches this map to find the parent of the current step.
    /// </summary>
    public Dictionary<GameObject,NewbiGuideConfig> guildConfigAndObjDic;//所有保存的新手顺序

    //等级 步骤
    private int curLevel;
    /// <summary>
    /// These hold the last level and stage seen. checkAddNewGuild compares them with the role's
    /// values to detect a change.
    /// </summary>
    private int curStage;

    private NewbiGuideConfig  curCofig;

    /// <summary>
    /// The key combines the role _id with a fixed suffix, so each role keeps its own locally saved
    /// step. InitData loads the value once and Init reads it.
    /// </summary>
    private string loacalSavaAction=String.Empty;
    private string loacalSavaActionTag=String.Empty;

    /// <summary>
    /// Counts the calls of autoSaveToseverAndPass since the last auto-pass step was added.
    /// </summary>
    private int daojiNum;

    public bool firstAfterWar=false;//战斗后的第一次设置

    private GameObject curGuildGameobjct;

    /// <summary>
    /// Holds the ordered GuideAction ids produced by splitting a config's FixId on commas. FixIndex
    /// is the current position in this array.
    /// </summary>
    private string[] fixids=new String[]{};

    private int FixIndex=0;

    /// <summary>
    /// Stays true until Init reaches its end, and Clear restores it. The server-save branch of Init
    /// returns before this reset, so after that branch the flag is still true.
    /// </summary>
    private bool gameStart=true;

    /// <summary>
    /// Set by Init and cleared by Clear. checkAddNewGuild does nothing while it is false.
    /// </summary>
    private bool hasInit=false;
	
	/// <summary>
	/// Returns early when no role is loaded. Otherwise it registers the mediator and reads level,
	/// stage and the local save, which Init relies on.
	/// </summary>
	public void InitData(){

		if (UIDataManager.Instance.role == null) 
		{
			return;
		}
		
		PureMVC.Patterns.Facade.Instance.RegisterMediator(Instance);
        curLevel = UIDataManager.Instance.role.RoleInfo.Level;
        curStage = UIDataManager.Instance.role.RoleInfo.LastStage;
        loacalSavaActionTag=UIDataManager.Instance.role._id +"loacalSavaGuildAction";
        loacalSavaAction = PlayerPrefs.GetString(loacalSavaActionTag,String.Empty);

        if(!gameStart)
            return;

        // Neither a server record nor a local record exists, so checkAddNewGuild will later add
        // the first ActionType 4 config.
        if(UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide==null||UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide.Count==0)
        {
            if(loacalSavaAction==String.Empty)
            {
                firstAfterWar = true;
            }
        }
   }
	
    /// <summary>
    /// Resets to the state before InitData and Init: it destroys the current overlay, stops the
    /// auto-pass timer, re-enables card dragging and empties both dictionaries.
    /// </summary>
    public void Clear()
    {
        if(CurGuildGameObjct!=null)
        {
            GameObject.Destroy(CurGuildGameObjct);
        }
        fixids=new string[]{};

        TimerMgr.Instance.RemoveCallBack(autoSaveToseverAndPass,TimerMgr.RepeatType.OneSecond);
        curCofig=null;

        daojiNum = 0;
        firstAfterWar = false;
        FixIndex=0;
        isGuilding = false;
        setMask(false);
        gameStart=true;

        newGuildDic.Clear();
        guildConfigAndObjDic.Clear();
        hasInit=false;

    }

    /// <summary>
    /// hasInit is set before the gameStart check, so checkAddNewGuild works even when Init returns
    /// early. The resume order is the local save, then the server save, then a fresh check.
    /// </summary>
    public void Init()
    {
        hasInit=true;
        if(!gameStart)
            return;

        if(UIDataManager.Instance.role==null)
        {
            return;
        }
        var saveDic = UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide;
        if(loacalSavaAction!=String.Empty &&gameStart)
        {
            // The guide restarts at the first id of the saved step's FixId chain, not at the saved
            // step. For example, a saved step whose FixId is "10101,10102" resumes at 10101.
            var fixconfig=UIDataManager.Instance.NewbiGuideConfigs.Find(a=>a.GuideAction==loacalSavaAction);
            if(!String.IsNullOrEmpty(fixconfig.FixId))
            {
                fixids=fixconfig.FixId.Split(',');
                var config=UIDataManager.Instance.NewbiGuideConfigs.Find(a=>a.GuideAction==fixids[0]);
                addGuildConfig(config);
            }
        }
        else if (saveDic != null && saveDic.Count > 0) 
        {
            // The body runs at most once: it uses the highest key from FindeMaxKey rather than the
            // loop variable, then returns.
            foreach (var key in saveDic.Keys) 
            {
                var guideactin=FindeMaxKey(saveDic);
                var config=	 UIDataManager.Instance.GetNewGuildConfig(guideactin,saveDic[guideactin]);
                // A saved action below its FinishId means the group was left unfinished, so the
                // guide resumes at the first id of the FixId chain of NextGuide. Otherwise nothing
                // is added.
                if(int.Parse(config.GuideAction)<int.Parse(config.FinishId))
                {
                    config=UIDataManager.Instance.NewbiGuideConfigs.Find(a=>a.GuideAction==config.NextGuide);
                    if(config==null)
                    {
                        Log.Cly("配置错误 找不到config","");
                        return;
                    }
                    if(!String.IsNullOrEmpty(config.FixId))
                    {
                        fixids=config.FixId.Split(',');
                        config=UIDataManager.Instance.NewbiGuideConfigs.Find(a=>a.GuideAction==fixids[0]);
                        addGuildConfig(config);
                    }
                }
                return;
            }

        }
        else
        {
            // No saved progress of any kind, so all triggers are checked as on first entry.
            checkAddNewGuild(true);
        }
        gameStart=false;
    }

    /// <summary>
    /// Compares keys numerically, starting from "0". Keys "101", "105" and "103" return "105", and
    /// an empty dictionary returns "0". int.Parse throws FormatException on a key that is not
    /// numeric.
    /// </summary>
    private string FindeMaxKey(Dictionary<string,string> dic)
    {
        var key="0";
        foreach (string i in dic.Keys) 
        {
            if(int.Parse(i)>int.Parse(key))
            {
                key=i;
            }
        }
        return key;
    }

	public override IList<string> ListNotificationInterests ()
	{
		return new List<string>{"UPDATE_ROLE_INFO"};
	}

	/// <summary>
	/// Every role update re-evaluates the stage, level and first-battle triggers.
	/// </summary>
	public override void HandleNotification (INotification notification)
	{
        switch (notification.Name)
        {
            case "UPDATE_ROLE_INFO":
                checkAddNewGuild();
                Log.Cly("角色数据更新","");
                break;
        }

		
	}
    /// <summary>
    /// Up to three triggers can fire in one call, and each later addGuildConfig replaces curCofig.
    /// EnterGame forces the stage and level checks even when neither value changed.
    /// </summary>
    public void checkAddNewGuild(bool EnterGame=false)
    {
        if (!hasInit)
        {
            return;
        }
        if(!CanGuild)
        {
            return;
        }
        var stage= UIDataManager.Instance.role.RoleInfo.LastStage;
        var chapter = UIDataManager.Instance.role.RoleInfo.LastChapter;
        if (stage!=curStage | EnterGame)
        {
            curStage=stage;
            // The stage trigger matches ActionParam against the chapter, a literal "0" and the
            // stage, so chapter 2, stage 5 gives "205".
            var config =UIDataManager.Instance.NewbiGuideConfigs.Find(a=>a.ActionType==0&&a.ActionParam==chapter+"0"+stage);
            if(config!=null)
            {
                addGuildConfig(config);
            }
        }

        var level=UIDataManager.Instance.role.RoleInfo.Level;

        if (curLevel!=level | EnterGame) 
        {
            curLevel=level;
            var config =UIDataManager.Instance.NewbiGuideConfigs.Find(a=>a.ActionType==2&&a.ActionParam==level.ToString());
            if(config!=null)
            {
				addGuildConfig(config);
            }
        }
        if (firstAfterWar) 
        {
            firstAfterWar=false;
            // This runs only once per set of firstAfterWar, because the flag is cleared before the
            // lookup.
            var config =UIDataManager.Instance.NewbiGuideConfigs.FirstOrDefault(a=>a.ActionType==4);
            addGuildConfig(config);
        }
    }

    public NewGuildConfig.GuideNum GuideNum
    {
        get{ 

            // Parses the current config's GuideNum string into the enum.
            return (NewGuildConfig.GuideNum )(int.Parse(curCofig.GuideNum));
            
        }
    }

    public NewGuildConfig.GuideAction GuideAction
    {
        get
        {  if (curCofig == null)
            {
                return NewGuildConfig.GuideAction.NUll;
            }
            return (NewGuildConfig.GuideAction ) (int.Parse( curCofig.GuideAction));
        }
    }
    public NewbiGuideConfig CurGuildConfig
    {
        get{
            return curCofig;
        }
    }

    private GameObject CurGuildGameObjct
    {
        get{
            return curGuildGameobjct;
        }
    }
    /// <summary>
    /// Only true has an effect: it shows the current overlay and drops the mask. Assigning false
    /// does nothing.
    /// </summary>
    public bool SetGuldVisibed
    {
        set{
            if(CurGuildGameObjct!=null && value)
            {
                CurGuildGameObjct.SetActive(true);
                setMask(false);
            }
        }
    }
    /// <summary>
    /// Makes config the current step, saves it locally, arms the auto-pass timer, and announces the
    /// step to whichever UI shows it.
    /// </summary>
    private	void addGuildConfig(NewbiGuideConfig config)
	{
        if(!CanGuild)
        {
            return;
        }

        // Ignores a config equal to the current one, so repeated role updates don't restart a
        // step.
        if (curCofig!=null && curCofig.GuideNum == config.GuideNum &&curCofig.GuideAction == config.GuideAction)
        {
            return ;
        }

        curCofig=config;
        // The step is saved locally only while its id is at or below FinishId. With FinishId
        // 10603, steps 10601 to 10603 are saved and 10604 is not.
        if(int.Parse(curCofig.GuideAction)<=int.Parse(curCofig.FinishId))
        {
            PlayerPrefs.SetString(loacalSavaActionTag,curCofig.GuideAction);
        }

        DataSource.newguide =curCofig.Compulsory=="1" ?true:false;
        isGuilding = true;

        // The timer is removed before it is re-added, so at most one registration exists and the
        // count restarts at 0.
        TimerMgr.Instance.RemoveCallBack(autoSaveToseverAndPass,TimerMgr.RepeatType.OneSecond);
        if (config.Type=="1")
        {
            daojiNum = 0;
            TimerMgr.Instance.AddCallBack(autoSaveToseverAndPass,TimerMgr.RepeatType.OneSecond);
        }


        // GuideAction below reads curCofig, which was just set to config. For four groups one
        // specific step goes to MainSceneManager instead of a notification.
        var num=(NewGuildConfig.GuideNum)(int.Parse(config.GuideNum));
        switch (num) 
        {
            case NewGuildConfig.GuideNum.Strength :
                if( GuideAction == NewGuildConfig.GuideAction.Strength_Step8)
                {
                    MainSceneManager.Instance.addNewGuild();
                }else{
                    Facade.Instance.SendNotification("ADD_STRENGTH_GUILD");
                }

                 break;
            case NewGuildConfig.GuideNum.ZhoaMu:
                     if(GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step1)
                     {
                         MainSceneManager.Instance.addNewGuild();
                     }else{
                         Facade.Instance.SendNotification("ADD_ZHAOMU_GUILD");
                     }
                      
                     break;
            case NewGuildConfig.GuideNum.BATTILE:
                    if (GuideAction == NewGuildConfig.GuideAction.BATTLE_Step1)
                    {
                        MainSceneManager.Instance.addNewGuild();
                    } else {
                        Facade.Instance.SendNotification("ADD_BATTILE_GUILD");
                    }
                   
                    break;
            case NewGuildConfig.GuideNum.GUILDSKILL:
            Facade.Instance.SendNotification("ADD_GUILD_SKILl");
                    break;
            case NewGuildConfig.GuideNum.EVOlE:
                    if (GuideAction == NewGuildConfig.GuideAction.EVOlE_Step7)
                    {
                        MainSceneManager.Instance.addNewGuild();
                    }else{
                        Facade.Instance.SendNotification("ADD_EVOlE_GUILD");
                    }
                    
                    break;
            case NewGuildConfig.GuideNum.MAINREWARD:
            Facade.Instance.SendNotification("ADD_MAINREWARD_GUILD");
                    break;
            case NewGuildConfig.GuideNum.FIGHT:
            Facade.Instance.SendNotification("ADD_FIGHT_GUILD");
                    break;
            case NewGuildConfig.GuideNum.SAM:
            Facade.Instance.SendNotification("ADD_START_GUILD");
                break;
            default:
                    break;

        }
	}

    /// <summary>
    /// On the fifteenth call it saves FinishId as the action, marking the whole group done on the
    /// server. It then clears the local save, removes the current step's overlay without a second
    /// save, and advances. The counter keeps rising after 15, so one registration sends only one
    /// request.
    /// </summary>
    private void autoSaveToseverAndPass()
    {
        daojiNum++;
        if(daojiNum==15)
        {
            Cmds1.SaveNewbiGuide(new SaveGuideNum(){GuideAction= curCofig.FinishId,GuideNum=curCofig.GuideNum},data=>
            {
                UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide=data;
                PlayerPrefs.SetString(loacalSavaActionTag,String.Empty);
                
                // The loop matches configs by reference. The break is required because removeGuild
                // removes from this dictionary, and continuing to enumerate a modified dictionary
                // throws InvalidOperationException.
                foreach (var c in guildConfigAndObjDic.Keys)
                {
                    if(guildConfigAndObjDic[c]==curCofig)
                    {
                        removeGuild(c,false);
                        checkNextStep(true);
                        break;
                    }
                }
            },null);
        }
    }

    /// <summary>
    /// IsSubmit "0" advances with no server call. Otherwise the step is saved first and the guide
    /// advances in the response callback.
    /// </summary>
    private void SaveToserver()
    {
        if(curCofig!=null)
        {
            // The step is captured because checkNextStep can replace curCofig synchronously on the
            // IsSubmit "0" path, before the IsAutoClose check runs.
            var savedConfig=curCofig;
            if (curCofig.IsSubmit == "0")
            {
                checkNextStep(true);
            }else{
                Cmds1.SaveNewbiGuide(new SaveGuideNum(){GuideAction= curCofig.GuideAction,GuideNum=curCofig.GuideNum},data=>
                {
                    UIDataManager.Instance.role.RoleInfo.SaveNewBiGuide=data;
                    Log.Cly("保存新手步骤完成","");
                    PlayerPrefs.SetString(loacalSavaActionTag,String.Empty);
                    checkNextStep(true);

                },null);
            }
          

            #region  //特殊步骤自动关闭界面
            if (savedConfig.IsAutoClose == "1")
            {

                // Closes every registered display and reopens the main menu for steps flagged to
                // close their screen.
                UIManager.Instance.UnRegisterAllDisplay(true);

                Facade.Instance.SendNotification("OPEN_MAIN_MENU");

                UITool.ShowMask(false);
            }
        #endregion


        }

    }
    /// <summary>
    /// Looks for the next step: first the remaining FixId entries, then curCofig.NextGuide. With
    /// needAddConfig false it only reports whether a next step exists. With fixids {"a","b","c"}
    /// and FixIndex 0, it moves FixIndex to 1 and loads "b".
    /// </summary>
    private bool checkNextStep(bool needAddConfig=true)
    {
        
        if(FixIndex<fixids.Length-1)
        {
            if(needAddConfig)
            {
                FixIndex++;
                var fixconfig=UIDataManager.Instance.NewbiGuideConfigs.Find(a=>a.GuideAction==fixids[FixIndex]);
                addGuildConfig(fixconfig);
            }
            return true;

        }

        if(!String.IsNullOrEmpty(curCofig.NextGuide)) 
        {
            if (needAddConfig)
            {
            var actioAction=curCofig.NextGuide;
            var nextconfig=UIDataManager.Instance.NewbiGuideConfigs.Find(a=>a.GuideAction==actioAction);
            addGuildConfig(nextconfig);
			}
			return true;
        }

        // End of the chain: the guide flags and the local save are cleared.
        DataSource.newguide = false;
        isGuilding = false;
		PlayerPrefs.SetString(loacalSavaActionTag,String.Empty);
        return false;
    }
    /// <summary>
    /// Skips the tutorial: it blocks further guides, destroys every overlay and unlocks input.
    /// </summary>
    public void PassGuild()
    {
        CanGuild=false;
        foreach (var c in newGuildDic.Values)
        {
            GameObject.Destroy(c);
        }
        DataSource.newguide = false;
        isGuilding = false;
        setMask(false);
        newGuildDic.Clear();
    }
        
    /// <summary>
    /// Instantiates the guide prefab under parent at local offset postion and fills its text and
    /// visibility from curCofig. Dicrtion then picks one of the preset layouts.
    /// </summary>
    public	void addGuild(GameObject parent,Vector3 postion,int Dicrtion=1, float scale = 1.5f, int ingoreDistance=0,string layername="")
    {
        if(!CanGuild)
        {
            return;
        }
        setMask(false);
        GameObject obj =GameObject.Instantiate(GuidPrefat) as GameObject;
        curGuildGameobjct=obj;
        obj.transform.localPosition=Vector3.zero;

        Transform tran=obj.transform;
        if(tran.parent!=parent.transform)
        {
            tran.parent=parent.transform;
            tran.localPosition=Vector3.zero;
            tran.localPosition+=postion;
            tran.localRotation=Quaternion.identity;
            // A z scale of 0 flattens the overlay.
            tran.localScale=new Vector3(scale,scale,0.0f);
            if (layername != string.Empty)
            {
                obj.layer=LayerMask.NameToLayer(layername);
            }
            else
            {
                obj.layer=parent.layer;
            }
            // A layername applies only to the root. Its children always take the parent's layer.
            int count= tran.childCount;
            for(int i=0;i<count;i++)
            {
                tran.GetChild(i).gameObject.layer =parent.layer;
            }
            // The overlay matches the parent's active state, so a hidden target gets a hidden
            // overlay.
            NGUITools.SetActive(obj,parent.activeSelf);
            newGuildDic[parent]=obj;
            guildConfigAndObjDic[parent]=curCofig;
            if(curCofig!=null)
            {
                if(curCofig.Text!=null&&!String.IsNullOrEmpty(curCofig.Text))
                {
                    obj.transform.Find("Sprite/Label").GetComponent<UILabel>().text=curCofig.Text;
                }else{
                    obj.transform.Find("Sprite/Label").GetComponent<UILabel>().text=String.Empty;
                }
                // GuideType "1" shows the speech sprite and the arrow. Compulsory "1" shows the
                // Ingore pieces.
                obj.transform.Find("Sprite").gameObject.SetActive(curCofig.GuideType=="1"?true:false);
                obj.transform.Find("Arrow").gameObject.SetActive(curCofig.GuideType=="1"?true:false);
                obj.transform.Find("Ingore").gameObject.SetActive(curCofig.Compulsory=="1"?true:false);
            }
        }

		// Case 2 and any value without a case keep the prefab layout. Cases 3 and 4 place the
		// arrow at one side, and case 4 mirrors the hand and arrow with negative x scales.
		switch (Dicrtion) 
		{
			case 1:
                obj.transform.Find("Arrow").transform.localPosition =new Vector3(-93f,139.0f,0);
                obj.transform.Find("Arrow").transform.localScale= new Vector3(0.5f,0.5f,0.0f);
                obj.transform.Find("Arrow").transform.localRotation =Quaternion.Euler(new Vector3(0,0,-90));
                obj.transform.Find("hand").transform.localRotation=Quaternion.Euler(new Vector3(0,0,0));
                obj.transform.Find("hand").transform.localPosition =new Vector3(-87.8f,140f,0);
                obj.transform.Find("lightningMiddleRings").transform.localPosition = new Vector3(-101.875f, 195.864f, 0);
                obj.transform.Find("Ingore/Ingore3").localPosition =new Vector3(-98,569,0);
                // Pushes the four Ingore pieces outward: 3 up, 1 right, 2 left and 4 down. With
                // ingoreDistance 50, Ingore3 moves from (-98,569) to (-98,619).
                if(ingoreDistance>0)
                {
                    var vect=obj.transform.Find("Ingore/Ingore3").localPosition;
                    obj.transform.Find("Ingore/Ingore3").localPosition =vect+new Vector3(0,ingoreDistance,0);
                    vect=obj.transform.Find("Ingore/Ingore1").localPosition;
                    obj.transform.Find("Ingore/Ingore1").localPosition =vect+new Vector3(ingoreDistance,0,0);
                    vect=obj.transform.Find("Ingore/Ingore2").localPosition;
                    obj.transform.Find("Ingore/Ingore2").localPosition =vect+new Vector3(-ingoreDistance,0,0);
                    vect=obj.transform.Find("Ingore/Ingore4").localPosition;
                    obj.transform.Find("Ingore/Ingore4").localPosition =vect+new Vector3(0,-ingoreDistance,0);

                }
                    break;
		   case 2:	break;
		   case 3:
                    obj.transform.Find("Arrow").transform.localPosition =new Vector3(-221f,88f,0);
					obj.transform.Find("Arrow").transform.localScale= new Vector3(0.5f,0.5f,0.0f);
					obj.transform.Find("Arrow").transform.localRotation =Quaternion.Euler(new Vector3(0,0,0));
					obj.transform.Find("lightningMiddleRings").transform.localPosition= new Vector3(-269.9f,83.24222f,0); 
					obj.transform.Find("hand").transform.localRotation=Quaternion.Euler(new Vector3(0,0,0));
					obj.transform.Find("hand").transform.localPosition =new Vector3(-230,58,0);
					obj.transform.Find("Sprite").transform.localPosition =new Vector3(-71.43637f,82.64957f,0);
                    obj.transform.Find("Sprite/Icon").transform.localPosition=new Vector3(-30,-44,0);
					obj.transform.Find("Sprite/Icon").transform.localScale=new Vector3(-1,1,1);
					obj.transform.Find("Sprite/Label").transform.localPosition=new Vector3(25,-2,0);
					obj.transform.Find("Ingore/Ingore3").localPosition =new Vector3(-262,490,0);
					obj.transform.Find("Ingore/Ingore1").localPosition =new Vector3(202,-46,0);
					obj.transform.Find("Ingore/Ingore2").localPosition =new Vector3(-548,-31,0);
					obj.transform.Find("Ingore/Ingore4").localPosition =new Vector3(-270,-332,0);
					break;
				case 4: 
                    obj.transform.Find("Arrow").transform.localPosition = new Vector3(36f,79,0);
                    obj.transform.Find("Arrow").transform.localScale= new Vector3(-0.5f,0.5f,0.0f);
                    obj.transform.Find("Arrow").transform.localRotation =Quaternion.Euler(new Vector3(0,0,0));
										obj.transform.Find("lightningMiddleRings").transform.localPosition= new Vector3(86.4f,83.24222f,0); 
					obj.transform.Find("hand").transform.localRotation=Quaternion.Euler(new Vector3(0,0,0));
					obj.transform.Find("hand").transform.localPosition =new Vector3(42,58,0);
						obj.transform.Find("hand").transform.localScale= new Vector3(-1,1,1);
						obj.transform.Find("Ingore/Ingore1").localPosition =new Vector3(571,-82,0);
					obj.transform.Find("Ingore/Ingore2").localPosition =new Vector3(-181,-46,0);
					obj.transform.Find("Ingore/Ingore3").localPosition =new Vector3(76,476,0);
					obj.transform.Find("Ingore/Ingore4").localPosition =new Vector3(68,-339,0);
                    obj.transform.Find("Sprite").transform.localPosition =new Vector3(-119.3672f,83.57f,0);
				
                    if(ingoreDistance>0)
                    {
                        var vect=obj.transform.Find("Ingore/Ingore3").localPosition;
                        obj.transform.Find("Ingore/Ingore3").localPosition =vect+new Vector3(0,ingoreDistance,0);
                        vect=obj.transform.Find("Ingore/Ingore1").localPosition;
                        obj.transform.Find("Ingore/Ingore1").localPosition =vect+new Vector3(ingoreDistance,0,0);
                        vect=obj.transform.Find("Ingore/Ingore2").localPosition;
                        obj.transform.Find("Ingore/Ingore2").localPosition =vect+new Vector3(-ingoreDistance,0,0);
                        vect=obj.transform.Find("Ingore/Ingore4").localPosition;
                        obj.transform.Find("Ingore/Ingore4").localPosition =vect+new Vector3(0,-ingoreDistance,0);
                        
                    }
                    break;
		} 
    }

    /// <summary>
    /// Does nothing unless parent has an overlay. needSavaTosever false skips SaveToserver, which
    /// leaves the advance to the caller.
    /// </summary>
    public	void removeGuild(GameObject parent,bool needSavaTosever=true)
	{

		if (newGuildDic.ContainsKey (parent)) 
		{
			GameObject  target =newGuildDic[parent];
			newGuildDic.Remove(parent);
			guildConfigAndObjDic.Remove(parent);
			GameObject.Destroy(target);
			target = null;
            curGuildGameobjct=null;
            // The mask stays raised while another step follows, which blocks input between steps.
            // It is set before SaveToserver, which may add that step.
            var bl=checkNextStep(false);

            setMask(bl);
            if(needSavaTosever)
            {
            SaveToserver();
            }

		}

	}
    /// <summary>
    /// True raises the Center "Mask" panel to depth 20 and disables MyDragDrop on every CardItem.
    /// False enables dragging again and sets the depth back to 5.
    /// </summary>
    public void setMask(bool value)
    {
        if(value)
        {
            UITool.FindUIGameObject("Mask",UITool.PanelType.Center).GetComponent<UIPanel>().depth=20;
            foreach(CardItem item in CardItem.CList)
            {
                item.GetComponent<MyDragDrop>().enabled =false;
            }

        }else{
            
            foreach(CardItem item in CardItem.CList)
            {
                item.GetComponent<MyDragDrop>().enabled =true;
            }
            UITool.FindUIGameObject("Mask",UITool.PanelType.Center).GetComponent<UIPanel>().depth=5;
        }
    }
}
