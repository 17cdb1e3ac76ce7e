/*
 * Drives the main scene's map buttons. It mirrors news flags onto button sprites and routes each
 * click to a UI notification, gated by the tutorial flag and by per-feature unlock values. It also
 * shows first-unlock markers while rotating the map. News flags live in the static HasNews
 * dictionary, so they exist without a scene instance. Awake publishes the object through the
 * static Instance field that the static setters need. Unlock values in role.LimitDic read as
 * follows: 0 or below, or a missing key, shows the limit description; 1 shows a marker and is
 * reported once; 2 is set after CloseAllTips has reported it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using PureMVC.Patterns;

public class MainSceneManager : MonoBehaviour
{
    public GameObject MainSenceCamera;
    /// <summary>
    /// Indices 0 and 1 are the guide objects for map buttons 0 and 1; UpdateGuideShow toggles them
    /// and clicks on those buttons hide them.
    /// </summary>
    public GameObject[] GuideList;
    public UILabel[] GuidelistLabels;
    /// <summary>
    /// News dots, one per map button. Each sprite's parent object is the clickable button, so
    /// Sprites and Btns share indices. HasNews keys 1..10 use the same index, and key 20 uses
    /// Sprites[12].
    /// </summary>
    public UISprite[] Sprites;
    /// <summary>
    /// First-unlock markers, indexed 0 Jjc, 1 Floor, 2 LimitStage, 3 Talent, 4 Sociaty, 5 LiLian,
    /// as used by Start and SetNewGuide; CloseAllTips hides every one.
    /// </summary>
    public GameObject[] newGuideList;
    public static MainSceneManager Instance;
    private List<GameObject> Btns;

    /// <summary>
    /// Static, so flags set while no scene instance exists are kept and reapplied later by Awake
    /// and MainMenuView.Show.
    /// </summary>
    public static Dictionary<int, bool> HasNews = new Dictionary<int, bool>();
    public static Dictionary<LimitIdEum, int> GuideDictionary = new Dictionary<LimitIdEum, int>();
    public LimitIdEum LimitIdEum;
    /// <summary>
    /// posBegin is set in Start to the camera's starting local position, and ReplaceCamera tweens
    /// back to it.
    /// </summary>
    public Vector3 posBegin, posEnd;
    /// <summary>
    /// Suffix appended to every limit message box in OnClickBtn; assigned in Awake.
    /// </summary>
    private string tips;

    /// <summary>
    /// Holds the unlock value read in OnClickBtn for the clicked feature.
    /// </summary>
    private int limitConfig;

    public GameObject Effect;
    public DragRotationObject Map;

    /// <summary>
    /// Stores the flag first, adding the key when missing, then updates the matching display. Keys
    /// 1..10 use the scene sprite at the same index. Keys 11..15 use menu tip index-11, so 13 gives
    /// tip 2. Keys 16..19 use main UI tip index-16, and key 20 uses Sprites[12]. Key 0 and keys
    /// above 20 are only stored. Sprite updates are skipped while Instance is null.
    /// </summary>
    public static void SetHasNews(int index, bool isHas = true)
    {
        if (!HasNews.ContainsKey(index))
        {
            HasNews.Add(index, false);
        }
        HasNews[index] = isHas;

        if (index > 0 && index <= 10)
        {
            if (Instance != null)
            {
                Instance.Sprites[index].alpha = isHas ? 1 : 0;
            }
        }
        else if (index >= 11 && index <= 15)
        {
            MainMenuMediator.Instance.ShowNewsTips((index - 11), isHas);
        }
        else if (index >= 16 && index <= 19)
        {
            MainUIMediator.Instance.ShowNewsTips(index - 16, isHas);
        }
        else if (index == 20)
        {
            if (Instance != null)
            {
                Instance.Sprites[index - 8].alpha = isHas ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// Shows the first-unlock marker for type when its LimitDic value is exactly 1; StrongeEnemy is
    /// handed to MainUIMediator with its raw value instead. Nothing happens before Awake has set
    /// Instance. The value is read with the dictionary indexer, so type must be present in LimitDic
    /// or a KeyNotFoundException is thrown.
    /// </summary>
    public static void SetNewGuide(LimitIdEum type, int isOpen)
    {
        if (Instance != null)
        {
            switch (type)
            {
                case LimitIdEum.Jjc:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc] == 1)
                        {
                            Instance.newGuideList[0].SetActive(true);
                        }
                    }
                    break;
                case LimitIdEum.Floor:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor] == 1)
                        {
                            Instance.newGuideList[1].SetActive(true);
                        }
                    }
                    break;
                case LimitIdEum.LimitStage:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage] == 1)
                        {
                            Instance.newGuideList[2].SetActive(true);
                        }
                    }
                    break;
                case LimitIdEum.StrongeEnemy:
                    {
                        MainUIMediator.Instance.ShowNewGuide(LimitIdEum.StrongeEnemy, UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy]);


                    }
                    break;
                case LimitIdEum.Helper:
                    break;
                case LimitIdEum.DailyTask:
                    break;
                case LimitIdEum.Friend:
                    break;
                case LimitIdEum.GoToEnemy:
                    break;
                case LimitIdEum.Talent:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent] == 1)
                        {
                            Instance.newGuideList[3].SetActive(true);
                        }
                    }
                    break;
                case LimitIdEum.Sociaty:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty] == 1)
                        {
                        }
                    }
                    break;
                case LimitIdEum.LiLian:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LiLian] == 1)
                        {
                            Instance.newGuideList[5].SetActive(true);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// After a 1 s delay the camera tweens to pos1 over 1.5 s. ReplaceCamera then tweens it back to
    /// posBegin over another 1.5 s, about 4 s in all.
    /// </summary>
    public void MoveCamera(Vector3 pos1)
    {
        UnityEngine.Debug.Log("原来的镜头位置是" + MainSenceCamera.transform.localPosition);
        LeanTween.moveLocal(MainSenceCamera, pos1, 1.5f).setOnComplete(ReplaceCamera).setDelay(1f);
    }

    /// <summary>
    /// Completion callback of MoveCamera; relies on posBegin having been captured in Start.
    /// </summary>
    public void ReplaceCamera()
    {
        UnityEngine.Debug.Log("原来的镜头位置是" + MainSenceCamera.transform.localPosition);
        LeanTween.moveLocal(MainSenceCamera, posBegin, 1.5f);
    }

    /// <summary>
    /// Rotates the map about z only. The constants passed by Start and addNewGuild, such as -58 for
    /// Jjc or -3 for Sociaty, pick the map orientation for each feature.
    /// </summary>
    public void RotateMap(float rotationZ)
    {
        Map.RotationTo(new Vector3(0f, 0f, rotationZ), null);
    }


    private void Awake()
    {
        tips = "Tips:完成任务能获得大量经验";

        // Set before anything else so the static SetHasNews and SetNewGuide, and the Instance
        // references in Start and addNewGuild, reach this object.
        Instance = this;
        Btns = new List<GameObject>();

        for (int i = 0; i < Sprites.Length; i++)
        {
            UISprite sprite = Sprites[i];
            // Sprite 12 shows HasNews key 20, matching SetHasNews, which writes key 20 to
            // Sprites[20 - 8]; every other sprite uses its own index as key.
            int newsKey = (i == 12) ? 20 : i;
            sprite.alpha = (HasNews.ContainsKey(newsKey) && HasNews[newsKey]) ? 1 : 0;
            // The sprite's parent is taken as the button, so Btns[i] pairs with Sprites[i] and the
            // case numbers in OnClickBtn are sprite indices.
            Btns.Add(Sprites[i].transform.parent.gameObject);

            MouseClickEvent.Get(Btns[i]).onClick = OnClickBtn;

        }


    }

   
    private void OnGUI()
    {
        // Debug-only button that ends the tutorial. It sets the local step to 20 at once and asks
        // Cmds1 to store step 20, taking whatever step the callback returns. It then clears the
        // tutorial flag and passes the guide.
        if (GameStart.Instance.debug && GUI.Button(new Rect(30, 80, 100, 50), "跳过新手"))
        {
            UIDataManager.Instance.localGuideStep = 20;
            Cmds1.SetTutorialStep(20,
                (step) =>
                {
                    UIDataManager.Instance.localGuideStep = step;
                }
            );
            DataSource.newguide = false;
            NewGuildManager.Instance.PassGuild();
        }
    }
    private void Start()
    {
        // Captured before the role check, so camera tweens have a rest position even when the
        // method returns early.
        posBegin = MainSenceCamera.transform.localPosition;

        // Without a role nothing below runs, including UpdateGuideShow and the repeating effect.
        if (UIDataManager.Instance.role == null)
        {
            return;
        }

        // Each feature whose value is 1 does the following: hides the battle level view if it is
        // open, clears registered displays, shows its marker, rotates the map and clears
        // openLastView. When several values are 1, the map ends at the angle of the last one
        // enumerated.
        foreach (LimitIdEum item in UIDataManager.Instance.role.LimitDic.Keys)
        {
            switch (item)
            {
                case LimitIdEum.Jjc:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }
                            Log.Cly("LimitIdEum.Jjc..........", string.Empty);
                            Instance.newGuideList[0].SetActive(true);
                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.RotateMap(-58f);
                            SceneControl.Instance.openLastView = false;
                        }
                    }
                    break;
                case LimitIdEum.Floor:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }
                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.newGuideList[1].SetActive(true);
                            Instance.RotateMap(-60f);
                            SceneControl.Instance.openLastView = false;
                        }
                    }
                    break;
                case LimitIdEum.LiLian:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LiLian] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }
                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.newGuideList[5].SetActive(true);
                            Instance.RotateMap(-20f);
                            SceneControl.Instance.openLastView = false;
                        }
                    }
                    break;
                case LimitIdEum.LimitStage:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }
                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.newGuideList[2].SetActive(true);
                            Instance.RotateMap(-32f);
                            SceneControl.Instance.openLastView = false;
                        }
                    }
                    break;
                case LimitIdEum.StrongeEnemy:
                    {
                        // StrongeEnemy is passed to the main UI with its value, whatever that
                        // value is.
                        MainUIMediator.Instance.ShowNewGuide(LimitIdEum.StrongeEnemy, UIDataManager.Instance.role.LimitDic[LimitIdEum.StrongeEnemy]);
                    }
                    break;
                case LimitIdEum.Helper:
                    break;
                case LimitIdEum.DailyTask:
                    break;
                case LimitIdEum.Friend:
                    break;
                case LimitIdEum.GoToEnemy:
                    break;
                case LimitIdEum.Talent:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }
                            Instance.newGuideList[3].SetActive(true);
                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.RotateMap(-62f);
                            SceneControl.Instance.openLastView = false;
                        }
                    }
                    break;
                case LimitIdEum.Sociaty:
                    {
                        if (UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty] == 1)
                        {
                            if (BattleMediator.Instance.isOpen)
                            {
                                BattleMediator.Instance.view.levelView.Show(false);
                            }
                            Instance.newGuideList[4].SetActive(true);
                            UIManager.Instance.UnRegisterAllDisplay(false);
                            Instance.RotateMap(-3f);
                            SceneControl.Instance.openLastView = false;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        UpdateGuideShow();
        // OpenEffect runs immediately and then every 15 seconds while this object is active.
        InvokeRepeating("OpenEffect", 0f, 15f);
    }

    /// <summary>
    /// Maps the local guide step to the two guide objects. Step 3 shows GuideList[1] and leaves
    /// GuideList[0] as it was. Step 4 swaps to GuideList[0], and step 6 shows GuideList[0] with new
    /// label text. Any other step hides both.
    /// </summary>
    public void UpdateGuideShow()
    {
        if (UIDataManager.Instance.role == null)
        {
            return;
        }
        int step = UIDataManager.Instance.localGuideStep;
        int level = UIDataManager.Instance.role.RoleInfo.Level;

        if (step == 3)
        {
            GuideList[1].SetActive(true);
        }
        else if (step == 4)
        {
            GuideList[0].SetActive(true);
            GuideList[1].SetActive(false);
        }
        else if (step == 6)
        {
            GuideList[0].SetActive(true);
            GuidelistLabels[0].text = "试一试强化过的武将吧";
        }
        else
        {
            GuideList[1].SetActive(false);
            GuideList[0].SetActive(false);
        }
    }

    /// <summary>
    /// Clears a flag only when it is present and set. Called with button indices 0..11, where the
    /// HasNews key and the sprite index coincide.
    /// </summary>
    public void RemoveNewsTips(int index)
    {
        if (MainSceneManager.HasNews.ContainsKey(index) && MainSceneManager.HasNews[index])
        {
            HasNews[index] = false;
            Sprites[index].alpha = 0;
        }
    }

    /// <summary>
    /// Dispatches by the clicked button's position in Btns; an object not in Btns gives -1 and
    /// matches no case. Features gated by LimitDic open when the value is above 0 and close all
    /// tips first when it is 1. Otherwise they show the feature's limit description plus tips.
    /// </summary>
    private void OnClickBtn(GameObject source)
    {
        int step = UIDataManager.Instance.localGuideStep;

        // Set for every click, before the index is looked up.
        DataSource.Map_isShowCenter = true;
        int index = Btns.IndexOf(source);

        switch (index)
        {
            //战役
            case 0:
                GuideList[0].SetActive(false);
                // During the tutorial the battle button only works at the three guide actions for
                // which addNewGuild points at Btns[0], and it then removes that pointer.
                if (DataSource.newguide)
                {
                    if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step8 ||
                        NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step1 ||
                    NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step7)
                    {

                        Facade.Instance.SendNotification("OPEN_BATTLE");
                        SceneControl.Instance.battleType = SceneControl.BattleType.Level;
                        DataSource.Map_isShowCenter = true;
                        RemoveNewsTips(index);

                        NewGuildManager.Instance.removeGuild(Btns[0]);
                        CloseAllTips();
                    }
                }
                else
                {
                    Facade.Instance.SendNotification("OPEN_BATTLE");
                    SceneControl.Instance.battleType = SceneControl.BattleType.Level;
                    DataSource.Map_isShowCenter = true;
                    RemoveNewsTips(index);
                    CloseAllTips();
                }
                break;

            //抽卡
            case 1:
                GuideList[1].SetActive(false);
                if (DataSource.newguide)
                {
                    // Only ZHAOMU_Step1, whose pointer addNewGuild places on Btns[1], lets the
                    // store open during the tutorial.
                    if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step1)
                    {
                        Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.GetCard);
                        NewGuildManager.Instance.removeGuild(Btns[1]);
                        RemoveNewsTips(index);
                        CloseAllTips();
                    }

                }
                else
                {

                    Facade.Instance.SendNotification("OPEN_STORE", StoreView.Tab.GetCard);
                    RemoveNewsTips(index);
                    CloseAllTips();
                }
                break;

            //消息
            case 2:
                // Cases 2, 5, 7 and 9 only log while DataSource.newguide is set.
                if (DataSource.newguide)
                {
                    Debug.Log("新手引导强制状态不能点");
                }
                else
                {
                    Facade.Instance.SendNotification("OPEN_MAIL");
                    RemoveNewsTips(index);
                    CloseAllTips();
                }
                break;

            //竞技场
            case 3:
                // A value of 1 first reports the unlock through Cmds1.SetLimitOpen and sends
                // OPEN_CHALLENGE only from its callback, while the marker is hidden at once.
                // Values above 1 open immediately.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Jjc))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Jjc];
                    if (limitConfig > 0)
                    {
                        if (limitConfig == 1)
                        {
                            Cmds1.SetLimitOpen(LimitIdEum.Jjc, delegate (bool param)
                            {
                                CloseAllTips();
                                Facade.Instance.SendNotification("OPEN_CHALLENGE");
                                RemoveNewsTips(index);
                            });
                            newGuideList[0].SetActive(false);

                        }
                        else
                        {
                            Facade.Instance.SendNotification("OPEN_CHALLENGE");

                            RemoveNewsTips(index);
                        }
                        
                   
                    }
                    else
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Jjc).Discribe + "\n" + tips);
                    }

                }
                else
                {
                    UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Jjc).Discribe + "\n" + tips);
                }
                break;

            //商店
            case 4:
                // Acts only outside the tutorial; clicks during it are ignored without a log.
                if (!DataSource.newguide)
                {
                    UnityEngine.Debug.Log("打开新商店界面");
                    Facade.Instance.SendNotification("OPEN_NEWSHOP");
                    RemoveNewsTips(index);
                }
                break;

            //天赋
            case 5:
                if (DataSource.newguide)
                {
                    Debug.Log("新手引导强制状态不能点");
                }
                else
                {
                    if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Talent))
                    {
                        limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Talent];
                        if (limitConfig > 0)
                        {
                            if (limitConfig == 1)
                            {
                                CloseAllTips();
                            }
                            Facade.Instance.SendNotification("OPEN_VALENT");
                            RemoveNewsTips(index);
                        }
                        else
                        {
                            UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Talent).Discribe + "\n" + tips);
                        }

                    }
                    else
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Talent).Discribe + "\n" + tips);
                    }
                }

                break;

            case 6:
                // Floor here, LimitStage in case 10 and LiLian in case 11 are not blocked by the
                // tutorial flag; they follow only their LimitDic value.
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Floor))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Floor];
                    if (limitConfig > 0)
                    {
                        if (limitConfig == 1)
                        {
                            CloseAllTips();
                        }
                        Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.PataDup);
                        RemoveNewsTips(index);
                    }
                    else
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Floor).Discribe + "\n" + tips);
                    }

                }
                else
                {
                    UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Floor).Discribe + "\n" + tips);

                }
                break;

            //公会
            case 7:
                if (DataSource.newguide)
                {
                    Debug.Log("新手引导强制状态不能点");
                }
                else
                {
                    if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.Sociaty))
                    {
                        limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.Sociaty];
                        if (limitConfig > 0)
                        {
                            if (limitConfig == 1)
                            {
                                CloseAllTips();
                                Facade.Instance.SendNotification("OPEN_GUID");
                                RemoveNewsTips(index);
                            }
                            Facade.Instance.SendNotification("OPEN_GUID");
                            RemoveNewsTips(index);
                        }
                        else
                        {
                            UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Sociaty).Discribe + "\n" + tips);
                        }

                    }
                    else
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.Sociaty).Discribe + "\n" + tips);

                    }
                }
                break;

            //暂无
            case 8:
                // Case 8 always shows a fixed message, and case 9 shows it only outside the
                // tutorial.
                UITool.ShowMsgBox("该系统暂未开放");
                break;

            case 9:
                if (DataSource.newguide)
                {
                    Debug.Log("新手引导强制状态不能点");
                }
                else
                {
                    UITool.ShowMsgBox("该系统暂未开放");
                }
                break;

            //限时副本
            case 10:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LimitStage))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.LimitStage];
                    if (limitConfig > 0)
                    {
                        if (limitConfig == 1)
                        {
                            CloseAllTips();
                        }
                        Facade.Instance.SendNotification("OPEN_DUP", DupView.Tab.TimeLimitDup);
                        RemoveNewsTips(index);
                    }
                    else
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LimitStage).Discribe + "\n" + tips);
                    }

                }
                else
                {
                    UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LimitStage).Discribe + "\n" + tips);
                }
                break;
            //历练
            case 11:
                if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.LiLian))
                {
                    limitConfig = UIDataManager.Instance.role.LimitDic[LimitIdEum.LiLian];
                    if (limitConfig > 0)
                    {
                        if (limitConfig == 1)
                        {
                            CloseAllTips();
                        }
                        Facade.Instance.SendNotification("OPEN_EXPERICENCE_VIEW", DupView.Tab.TimeLimitDup);
                        RemoveNewsTips(index);
                    }
                    else
                    {
                        UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LiLian).Discribe + "\n" + tips);
                    }

                }
                else
                {
                    UITool.ShowMsgBox(UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.LiLian).Discribe + "\n" + tips);
                }
                break;

            // Button 12 opens its view with no unlock or tutorial check and leaves its news flag,
            // key 20, untouched.
            case 12:
                Facade.Instance.SendNotification("OPEN_NOTELING_VIEW");
                break;

        }

    }

    /// <summary>
    /// Places the tutorial pointer on the button that OnClickBtn accepts for the current guide
    /// action. The three battle-entry actions rotate the map to -40 and use Btns[0]. ZHAOMU_Step1
    /// rotates to -60 and uses Btns[1]. Other actions add nothing.
    /// </summary>
    public void addNewGuild()
    {
        if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.Strength_Step8 ||
            NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.BATTLE_Step1 ||
            NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.EVOlE_Step7)
        {
            UIManager.Instance.ShowMainUI(true);
            Instance.RotateMap(-40f);
            NewGuildManager.Instance.addGuild(Btns[0], new Vector3(194, -91, 0), NewGuildConfig.GuideType.TipsTexture, 0.8f, 0);
        }
        else if (NewGuildManager.Instance.GuideAction == NewGuildConfig.GuideAction.ZHAOMU_Step1)
        {
            Instance.RotateMap(-60f);
            NewGuildManager.Instance.addGuild(Btns[1], new Vector3(215.26f, -37.5f, 0), NewGuildConfig.GuideType.TipsTexture, 0.8f, 0);
        }
    }

    void OpenEffect()
    {
        // Deactivating and reactivating Effect in the same call makes its enable-time behavior run
        // again, restarting it on each repeat.
        Effect.SetActive(false);
        Effect.SetActive(true);
    }

    /// <summary>
    /// Hides every marker, then reports each feature with value 1 through Cmds1.SetLimitOpen and
    /// sets it to 2. After that, later Start calls and this method no longer show or report it.
    /// </summary>
    public void CloseAllTips()
    {
        foreach (GameObject item in newGuideList)
        {
            item.SetActive(false);
        }

        // Keys are collected first and updated in a second loop because assigning to a Dictionary
        // while enumerating its Keys throws InvalidOperationException.
        List<LimitIdEum> tempList = new List<LimitIdEum>();
        foreach (LimitIdEum item in UIDataManager.Instance.role.LimitDic.Keys)
        {
            if (UIDataManager.Instance.role.LimitDic[item] == 1)
            {
                tempList.Add(item);
                Cmds1.SetLimitOpen(item);
            }
        }


        foreach (LimitIdEum item in tempList)
        {
            UIDataManager.Instance.role.LimitDic[item] = 2;
        }


    }

}
