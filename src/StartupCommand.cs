/*
 * Runs at startup on the StartupCommand notification. It registers the login mediator, removes
 * itself from the controller, optionally checks for resource updates, then loads a fixed group of
 * preload files and starts the main music. It also keeps a list of the other mediators it
 * registers, so the whole set can later be registered and removed together.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using VersionControl;

public class StartupCommand : SimpleCommand
{
    public const string CMD_NAME = "StartupCommand";
    /// <summary>
    /// Shared instance used by SceneControl to register and unregister the main mediators; the
    /// controller builds its own instance for Execute, so the two keep separate mediator lists.
    /// </summary>
    public static StartupCommand Instance = new StartupCommand();

    public StartupCommand()
    {
        registerMediatorList = new List<BaseMediator>();
    }

    public override void Execute(INotification notification)
    {
        Facade.RegisterMediator(LoginMediator.Instance);
        Facade.RemoveCommand(CMD_NAME);
        // The body is the update switch sent by the starter; without a local area network
        // connection (Wi-Fi or cable), the update check is skipped and OnFinishUpdate runs with
        // false.
        bool canUpdate = (bool)notification.Body;
        if(UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork )
        {
            canUpdate = false;
        }
        if (canUpdate)
        {
            // Clears Unity's cached downloads before VersionManager checks versions and calls
            // OnFinishUpdate when done.
            UnityEngine.Caching.CleanCache();
            VersionManager.Instance.Init(ResLoadingProgress.Instance, OnFinishUpdate);
            VersionManager.Instance.InitPathToStart(ResManager.Instance.dataPath, ResManager.Instance.netDataPath,
                "正在检测资源更新... ");
        }
        else
        {
            OnFinishUpdate(false);
        }
    }

    private void OnFinishUpdate(bool result)
    {
        Log.Wsy("FinishUpdate:" + result);
        // Preloads the main music, the button sound, the server list and the chat filter; the
        // loaded flag passed to PreResLoaded is not inspected there.
        InitPreResList();
        if (preResList.Count > 0)
        {
            ResTool.GetGroupRes(preResList.ToArray(), string.Empty, PreResLoaded);
        }
        else
        {
            PreResLoaded(true);
        }
    }

    private void InitPreResList()
    {
        preResList = new List<string>();
        preResList.Add(Config.GetMusicPath("MainScene.mp3"));
        preResList.Add(Config.GetSoundPath("Ui_button.mp3"));
        preResList.Add("Res/Xml/ServerList.xml");
        preResList.Add("Res/Xml/ChatFilter.txt");
    }

    private void PreResLoaded(bool laodAll)
    {
        // The main music starts unless the current scene is already Fight.
        if (SceneControl.Instance.currLevel != SceneControl.SCENE_FIGHT)
        {
            AudioTool.PlayMusic("MainScene.mp3");
        }
    }

    /// <summary>
    /// Called on each entry after login; RegisterMediator skips any mediator already in the list,
    /// so repeated calls register each one once.
    /// </summary>
    public void RegisterOtherMediators()
    {
        RegisterMediator(MainUIMediator.Instance);
        RegisterMediator(MainMenuMediator.Instance);
        RegisterMediator(SystemMediator.Instance);
        RegisterMediator(StoreMediator.Instance);
        RegisterMediator(BattleMediator.Instance);
        RegisterMediator(BagSelectMediator.Instance);
        RegisterMediator(PopBoxMediator.Instance);
        RegisterMediator(CardDetailMediator.Instance);
        RegisterMediator(CharactarMediator.Instance);
        RegisterMediator(EmbattleMediator.Instance);
        RegisterMediator(ForgeMediator.Instance);
        RegisterMediator(BossMediator.Instance);
        RegisterMediator(ValentMediator.Instance);
        RegisterMediator(NewShopMediator.Instance);
        RegisterMediator(GuildMediator.Instance);
        RegisterMediator(GuildDetailMediator.Instance);
        RegisterMediator(GuildIconSettingMediator.Instance);
        RegisterMediator(LoginAwardMediator.Instance);
        RegisterMediator(DebrisSelectMediator.Instance);
        RegisterMediator(DupMediator.Instance);
        RegisterMediator(MapMessageMediator.Instance);
        RegisterMediator(AidSelectMediator.Instance);
        RegisterMediator(TaskMediator.Instance);
        RegisterMediator(ActivityMediator.Instance);
        RegisterMediator(ChallengeMediator.Instance);
        RegisterMediator(NoticeMediator.Instance);
        RegisterMediator(FriendMediator.Instance);
        RegisterMediator(MailMediator.Instance);
        RegisterMediator(AtlasMediator.Instance);
        RegisterMediator(VipMediator.Instance);
        RegisterMediator(NationalWarMediator.Instance);
        RegisterMediator(ExperienceMediator.Instance);
        RegisterMediator(NoteLingMediator.Instance);
        RegisterMediator(GodAnimalMediator.Instance);
        RegisterMediator(BuyGoldMediator.Instance);
        RegisterMediator(NewActivityMediator.Instance);
        RegisterMediator(PlayerInfoMediator.Instance);
    }

    private void RegisterMediator(BaseMediator t)
    {
        if (!registerMediatorList.Contains(t))
        {
            registerMediatorList.Add(t);
            Facade.RegisterMediator(t);
        }
    }

    /// <summary>
    /// Removes each recorded mediator by name and empties the list, so the next
    /// RegisterOtherMediators call registers them all again.
    /// </summary>
    public void UnRegisterAllOtherMediators()
    {
        for (int i = 0, max = registerMediatorList.Count; i < max; i++)
        {
            Facade.RemoveMediator(registerMediatorList[i].MediatorName);
        }
        registerMediatorList.Clear();
    }

    void RegisterCommand()
    {
        
    }
    List<BaseMediator> registerMediatorList;
    List<string> preResList;
}
