// The scenes that the game loads (not in the repository): the objects each one holds, as the Inspector wires them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
    {
        { SceneControl.SCENE_LOAD, () => { } },
        { SceneControl.SCENE_MAIN, BuildMain },
        { SceneControl.SCENE_FIGHT, BuildFight },
    };

    /// <summary>The prefabs whose components the game's code expects on them, by Resources folder.</summary>
    public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>
    {
        { "Heros", Hero },
        { "CardItem", card => card.AddComponent<CardItem>() },
        { "DialogBox", box => box.AddComponent<DialogBox>() },
    };

    /// <summary>The Inspector wiring of the game's scripts on the screens that the game finds by name.</summary>
    public static readonly Dictionary<Type, Action<MonoBehaviour>> Wiring = new Dictionary<Type, Action<MonoBehaviour>>
    {
        { typeof(UiEmbattle), embattle => Embattle((UiEmbattle)embattle) },
        { typeof(CardItem), card => Wire(card, null, true) },
        { typeof(CardMsLoad), card => CardInfo((CardMsLoad)card) },
        { typeof(DialogBox), box => OpeningDialog((DialogBox)box) },
    };

    /// <summary>A card's details panel: its labels and sprites, and five stars.</summary>
    static void CardInfo(CardMsLoad card)
    {
        Wire(card, null, true);
        card.Stars = Children(card.gameObject, "Star", 5).ToList();
    }

    /// <summary>The opening fight's dialog: its tabs (the other speaker's portrait, name and line on tab2), pass button and dialog (both tappable), four cutscene clips and three stars.</summary>
    static void OpeningDialog(DialogBox box)
    {
        Wire(box, null, true);
        box.NpcTexture = Part<UITexture>(box.tab2, "NpcTexture");
        box.NpCName = Part<UILabel>(box.tab2, "NpCName");
        box.detial2 = Part<UILabel>(box.tab2, "detial2");
        box.PassBtn.AddComponent<BoxCollider>();
        box.Dialog.AddComponent<BoxCollider>();
        box.SkeletonAnimations = Parts<SkeletonAnimation>(box.gameObject, "Clip", 4).ToList();
        box.StarList = Children(box.gameObject, "Star", 3).ToList();
    }

    /// <summary>The formation screen: its two rows, triggers and guides, and the card and blood bar prefabs it pools.</summary>
    static void Embattle(UiEmbattle embattle)
    {
        GameObject screen = embattle.gameObject;
        embattle.Row1 = Child(screen, "Row1").GetComponent<MyUiGrid>();
        embattle.Row2 = Child(screen, "Row2").GetComponent<MyUiGrid>();
        embattle.Row1.Row = 1;
        embattle.Row2.Row = 2;
        embattle.Row1.GridOhter = embattle.Row2;
        embattle.Row2.GridOhter = embattle.Row1;
        embattle.PreCardItem = (GameObject)Resources.Load("CardItem");
        embattle.PreBloodBar = (GameObject)Resources.Load("UiBloodBar");
        embattle.Guide_StepList = Children(screen, "GuideStep", 5);
        embattle.SeatsEffect = Children(screen, "SeatEffect", 7).ToList();
        embattle.AttackModeSeatList = Parts<UISprite>(screen, "Seat", 7).ToList();
        embattle.CardMsLoad = Child(screen, "CardMsLoad").GetComponent<CardMsLoad>();
        embattle.EmbatPlotWarning = Child(screen, "EmbatPlotWarning").GetComponent<EmbatPlotWarning>();
        embattle.HintManager = Child(screen, "HintManager").GetComponent<HintManager>();
        embattle.BChangeMode = Child(screen, "BChangeMode").GetComponent<MyUiButton>();
        embattle.BDetails = Child(screen, "BDetails").GetComponent<MyUiButton>();
        // Their guide arrows, which the buttons show at tutorial step 3.
        foreach (MyUiButton button in new[] { embattle.BChangeMode, embattle.BDetails })
        {
            button.guide = Child(button.gameObject, "guide");
            button.guide.SetActive(false);
        }
        GameObject teams = Child(screen, "ChooseTeam");
        teams.SetActive(false);
        ChooseTeamManager choose = teams.GetComponent<ChooseTeamManager>();
        choose.UiEmbattle = embattle;
        choose.TeamFrame = Child(screen, "TeamFrame");
        choose.TeamFrame.GetComponent<TeamFrame>().ChooseTeamManager = choose;
        choose.TeamFrame.SetActive(false);
        choose.TeamSelect = Child(screen, "TeamSelect");
        Button(choose.TeamSelect, choose.Sort);
        choose.Tip = Child(screen, "TeamTip");
        choose.UILabel = Part<UILabel>(screen, "TeamLabel");
        choose.Selecteds = Children(screen, "TeamSelected", 5).ToList();
        for (int i = 1; i <= 5; i++)
        {
            ChooseTeam team = Part<ChooseTeam>(choose.gameObject, "Team" + i);
            team.TeamNum = i;
            team.UiEmbattle = embattle;
            team.ChooseTeamManager = choose;
            Button(team.gameObject, team.Select);
            team.gameObject.SetActive(false);
        }
        teams.SetActive(true);
        embattle.CurrentCard = embattle.AidHero = embattle.DragObj = embattle.HitOb = screen;
        Wire(embattle, null, true);
        // Set by the screen itself: the chosen card, the helper's card, the dragged one.
        embattle.CurrentCard = embattle.AidHero = embattle.DragObj = embattle.HitOb = null;
    }

    /// <summary>A hero (Heros/ID/ID): its battle parts on the root, the Spine model on the Model child.</summary>
    static void Hero(GameObject hero)
    {
        foreach (Type part in new[] { typeof(RoleData), typeof(DataManager), typeof(AttackEffectCreator), typeof(SkillManager), typeof(TargetSelect), typeof(HeroAiManager), typeof(BoxCollider), typeof(HeroManager) })
        {
            hero.AddComponent(part);
        }
        Part<SkeletonAnimation>(hero, "Model").gameObject.AddComponent<ModelManager>();
    }

    /// <summary>The hub map: MainSceneManager with its thirteen buildings (Btn0..Btn12, each with its news Sprite).</summary>
    static void BuildMain()
    {
        GameObject scene = new GameObject("MainScene");
        scene.SetActive(false);
        MainSceneManager manager = scene.AddComponent<MainSceneManager>();
        manager.MainSenceCamera = Child(scene, "Camera");
        manager.GuideList = Children(scene, "Guide", 2);
        manager.GuidelistLabels = new[] { manager.GuideList[0].GetComponent<UILabel>() };
        manager.Sprites = Children(scene, "Btn", 13).Select(button => Child(button, "Sprite").GetComponent<UISprite>()).ToArray();
        manager.newGuideList = Children(scene, "NewGuide", 6);
        // The feature-unlock hints are off in the scene until the game turns one on.
        Array.ForEach(manager.newGuideList, hint => hint.SetActive(false));
        manager.Effect = Child(scene, "Effect");
        manager.Map = Child(scene, "Map").GetComponent<DragRotationObject>();
        scene.SetActive(true);
    }

    /// <summary>
    /// The battle: _GameManager (GameManager, SkillBiSha), GameSetup with the skill parts and pools,
    /// TeamMainManager with the player's and three enemy teams of six seats, the camera, the drop
    /// parent (tag Team) and the fight UI (its own UIRoot): skill buttons, HUD, plots and results.
    /// </summary>
    static void BuildFight()
    {
        // Script execution order: the boss panel starts before GameManager, whose Start sets it up.
        GameObject ui = Root("FightUI", typeof(UIRoot));
        Part<PlotManagerBoss>(ui, "PlotManagerBoss").gameObject.AddComponent<PlotManagerBossCd>();
        GameObject manager = Root("_GameManager", typeof(GameManager), typeof(SkillBiSha), typeof(SelectTool));
        manager.GetComponent<GameManager>().SkillCamera = Child(manager, "SkillCamera");
        GameObject setup = Root("GameSetup", typeof(GameSetup), typeof(SkillLeaderData), typeof(SkillFuJiangData), typeof(SkillLianXie), typeof(SkillItem),
            typeof(MyPoolManager), typeof(SetShowGame), typeof(DropSystem));
        setup.GetComponent<DropSystem>().PreDropCard = (GameObject)Resources.Load("DropCard");
        ShowTeams(setup.GetComponent<SetShowGame>());
        GameObject teams = Root("TeamMainManager", typeof(TeamMainManager));
        TeamManager[] team = new[] { "PlayerTeam", "EnemyTeam1", "EnemyTeam2", "EnemyTeam3" }.Select((name, i) => Team(teams, name, i)).ToArray();
        team[0].tag = "Player";
        TeamMainManager main = teams.GetComponent<TeamMainManager>();
        main.PlayerTeamManager = team[0];
        main.EnemyTeamsManagers = team.Skip(1).ToArray();
        main.EnemyTeamManager1 = team[1];
        main.EnemyTeamManager2 = team[2];
        main.EnemyTeamManager3 = team[3];
        GameSetup gameSetup = setup.GetComponent<GameSetup>();
        gameSetup.PlayerTeam = team[0];
        gameSetup.EnemyTeam1 = team[1];
        gameSetup.EnemyTeam2 = team[2];
        gameSetup.EnemyTeam3 = team[3];
        GameObject camera = Root("Main Camera", typeof(Camera), typeof(MainCameraManager));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -50);
        camera.GetComponent<MainCameraManager>().MiddlePos = 31;
        camera.GetComponent<MainCameraManager>().EndPos = 62;
        GameObject drops = Root("Team");
        drops.tag = "Team";

        GameObject skills = Part<UiSkillManager>(ui, "UiSkillManager").gameObject;
        skills.GetComponent<UiSkillManager>().Seats = Parts<UISeat>(skills, "Seat", 6);
        GameObject com = Part<PlotManagerCom>(ui, "PlotManagerCom").gameObject;
        com.GetComponent<PlotManagerCom>().Clock = Part<TimeCount>(com, "Clock");
        com.GetComponent<PlotManagerCom>().Recover = Part<Recover>(com, "Recover");
        com.GetComponent<PlotManagerCom>().FightSignal = Part<FightSignal>(com, "FightSignal");
        // The speed slider, whose change handler is SetTimeScale.
        com.GetComponent<PlotManagerCom>().SpeedControl = Part<UISlider>(com, "SpeedControl");
        com.GetComponent<PlotManagerCom>().SpeedControl.onChange.Add(new EventDelegate(com.GetComponent<PlotManagerCom>(), "SetTimeScale"));
        Part<PlotManagerNormal>(ui, "PlotManagerNormal");
        Part<PlotManagerInfinite>(ui, "PlotManagerInfinite");
        Part<GuideMananger>(ui, "GuideMananger");
        Part<RunDialogManager>(ui, "RunDialogManager");
        SystemTap tap = Part<SystemTap>(ui, "SystemTap");
        // The pause button, hidden until the game opens it (past the opening's steps).
        com.GetComponent<PlotManagerCom>().PauseButton = Child(com, "PauseButton");
        com.GetComponent<PlotManagerCom>().PauseButton.SetActive(false);
        Button(com.GetComponent<PlotManagerCom>().PauseButton, tap.Go);
        Button(Child(tap.gameObject, "Window/Close"), tap.Close);
        Button(Child(tap.gameObject, "Window/Exit"), tap.Exit);
        Part<FightResultManager>(ui, "FightResultManager");
        EffectImageManager effects = Part<EffectImageManager>(ui, "EffectImageManager");
        effects.ImageEfIcon = Part<UIPanel>(effects.gameObject, "Icon").gameObject.AddComponent<ImageEfIcon>();
        Part<UIPanel>(effects.gameObject, "Word").gameObject.AddComponent<ImageEfWord>();
        newBattleWin win = Part<newBattleWin>(ui, "newBattleWin");
        win.WinGameObject = Child(win.gameObject, "Win");
        win.GetItems = Children(win.WinGameObject, "Item", 6);
        win.BoxColliders = win.GetItems.Select(item => item.AddComponent<BoxCollider>()).ToArray();
        win.ItemSprites = win.GetItems.Select(item => Part<UISprite>(item, "Sprite")).ToArray();
        win.ItemSuiSprites = win.GetItems.Select(item => Part<UISprite>(item, "Sui")).ToArray();
        win.ItemSoul = win.GetItems.Select(item => Part<UISprite>(item, "Soul")).ToArray();
        win.ItemCounts = win.GetItems.Select(item => Part<UILabel>(item, "Count")).ToArray();
        win.Starts = Children(win.WinGameObject, "Star", 3);
        win.Treasures = Children(win.gameObject, "Treasure", 3);
        Color[] qualities = { Color.white, Color.green, Color.blue, Color.magenta, Color.yellow, Color.red };
        Array.ForEach(win.Treasures, treasure => treasure.AddComponent<Treasure>().MyColors = qualities);
        foreach (GameObject item in win.GetItems)
        {
            newBattleWinItem drop = item.AddComponent<newBattleWinItem>();
            drop.MyColors = qualities;
            drop.CardMsLoad = Part<CardMsLoad>(item, "Card");
        }
        win.FailGameObject = Child(win.gameObject, "Fail");
        win.Items = Children(win.FailGameObject, "Item", 4);

        GameObject[] roots = { manager, setup, teams, camera, drops, ui };
        List<MonoBehaviour> parts = roots.SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>(true)).ToList();
        parts.ForEach(part => Wire(part, parts, part.transform.root == ui.transform || part.transform.root == camera.transform));
        foreach (TeamManager each in team)
        {
            each.SetupSeatNum();
            each.SetSeat();
            each.SetGetSeatManager();
        }
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
        // Shown by the game when used: the skill buttons of the heroes there are, the revive panel.
        foreach (UISeat seat in skills.GetComponent<UiSkillManager>().Seats)
        {
            seat.gameObject.SetActive(false);
        }
        com.GetComponent<PlotManagerCom>().Recover.gameObject.SetActive(false);
        tap.Window.SetActive(false);
    }

    /// <summary>A button whose Inspector onClick calls the method.</summary>
    static void Button(GameObject button, EventDelegate.Callback call)
    {
        button.GetComponent<UIButton>().onClick.Add(new EventDelegate(call));
    }

    /// <summary>The opening show fight's Inspector data: 关羽 (seat 1) against 张飞 (seat 1).</summary>
    static void ShowTeams(SetShowGame show)
    {
        show.MyHeroNum = 1;
        show.MyHeroId[0] = "10503";
        show.MyHeroSeats[0] = 1;
        show.MyHeroQulity[0] = 3;
        show.MyHeroAtk[0] = 200;
        show.MyHeroHp[0] = 2000;
        show.MyHeroSkillCd[0] = 10;
        show.MyEnemyHeroNum = 1;
        show.MyEnemyId[0] = "10505";
        show.MyEnemyName[0] = "张飞";
        show.MyEnemySeats[0] = 1;
        show.MyEnemyQulity[0] = 2;
        show.MyEnemyAtk[0] = 30;
        show.MyEnemyHp[0] = 300;
        show.MyEnemySkillCd[0] = 10;
        show.MyEnemyScale[0] = Vector3.one;
    }

    /// <summary>A team of the battle: TeamManager with its TalentSkillManager, and six seats (child order is seat order; enemies face left).</summary>
    static TeamManager Team(GameObject parent, string name, int index)
    {
        TeamManager team = Part<TeamManager>(parent, name);
        team.gameObject.AddComponent<TalentSkillManager>();
        float side = index == 0 ? -1 : 1;
        team.transform.position = new Vector3(index == 0 ? -12 : 12 + 31 * (index - 1), 0, 0);
        team.Wait1 = team.transform.position.x;
        team.Wait2 = team.Wait1 + 31;
        team.Wait3 = team.Wait1 + 62;
        SeatManager[] seats = Parts<SeatManager>(team.gameObject, "Seat", 6);
        for (int i = 0; i < 6; i++)
        {
            seats[i].transform.localPosition = new Vector3(side * 3 * (i % 3), 0, i < 3 ? 1 : -1);
        }
        return team;
    }

    /// <summary>
    /// The Inspector's references between the scene's parts: a null field of a game component type
    /// takes that component on its own object, else the scene's only one; a null GameObject field
    /// of the UI and the camera takes a child named after it.
    /// </summary>
    static void Wire(MonoBehaviour part, List<MonoBehaviour> parts, bool children)
    {
        foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField))) || (UnityEngine.Object)(field.GetValue(part) as UnityEngine.Object) != null)
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject) && children)
            {
                field.SetValue(part, part.transform.Find(field.Name).gameObject);
            }
            else if (parts != null && typeof(MonoBehaviour).IsAssignableFrom(field.FieldType))
            {
                List<MonoBehaviour> found = parts.Where(field.FieldType.IsInstanceOfType).ToList();
                MonoBehaviour own = found.FirstOrDefault(each => each.gameObject == part.gameObject);
                if (own != null || found.Count == 1)
                {
                    field.SetValue(part, own ?? found[0]);
                }
            }
        }
    }

    /// <summary>A scene root, inactive until the scene is wired, with its components.</summary>
    static GameObject Root(string name, params Type[] components)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        foreach (Type component in components)
        {
            root.AddComponent(component);
        }
        return root;
    }

    static T Part<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).GetComponent<T>();
    }

    static T[] Parts<T>(GameObject parent, string name, int count) where T : Component
    {
        return Children(parent, name, count).Select(child => child.GetComponent<T>()).ToArray();
    }

    static GameObject Child(GameObject parent, string name)
    {
        return parent.transform.Find(name).gameObject;
    }

    static GameObject[] Children(GameObject parent, string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Child(parent, name + i)).ToArray();
    }
}
