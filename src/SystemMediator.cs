/*
 * Runs the system settings panel as a PureMVC mediator. An OPEN_SYSTEM notification opens the
 * view. Init builds the SystemView and sets its sliders from AudioTool, and AddEvent connects the
 * view callbacks back to this class. Slider changes and reset buttons write to AudioTool. The
 * notice toggles store a 0 or 1 flag in PlayerPrefs and pass it on to GameStart.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class SystemMediator : BaseMediator
{
    public new const string MEDIATOR_NAME = "SystemMediator";
    private SystemView view;
    /// <summary>
    /// The value that both reset handlers write, to AudioTool and to the slider together, so the
    /// audio level and the slider stay equal after a reset.
    /// </summary>
    private float defaultMusicVolume = 1f;
    private float defaultSoundVolume = 1f;

    

    public SystemMediator()
        : base(MEDIATOR_NAME)
    {
        _uiLayer = UIManager.Layer.First;
        this.mNotify = "OPEN_SYSTEM";
    }

    /// <summary>
    /// Shared instance built once when the class is first used; its constructor sets the UI layer
    /// and the notification that opens the panel.
    /// </summary>
    public static readonly SystemMediator Instance = new SystemMediator();

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>()
        {
           "OPEN_SYSTEM"
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "OPEN_SYSTEM":
                this.OpenView();
                break;
        }
    }

    protected override void Init()
    {
        this.go = UITool.FindUIGameObject("System",UITool.PanelType.Center);
        this.baseView = this.view = new SystemView(this.go);

        // The sliders are set from the current AudioTool volumes before base.Init runs, so the
        // panel opens showing the levels already in effect.
        this.view.settingView.musicVolume = AudioTool.musicVolume;
        this.view.settingView.soundVolume = AudioTool.soundVolume;

        base.Init();
    }

    protected override void AddEvent()
    {
        this.view.onClickBtn = OnBtnClicked;
        // The change handlers ignore their argument and read the slider's current value, so the
        // slider is the only source of the new volume.
        this.view.settingView.changeMusic = this.ChangeMusicVolume;
        this.view.settingView.onClickMusicResetBtn = this.ResetMusicVolume;
        this.view.settingView.changeSound = this.ChangeSoundVolume;
        this.view.settingView.onClickSoundResetBtn = this.ResetSoundVolume;
        // Clicks from the main panel and from its settings sub-view go to the same handler, keyed
        // by the clicked GameObject's name.
        this.view.settingView.onClickBtn = OnBtnClicked;

       
    }

    private void OnBtnClicked(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                this.Close();
                break;
            case "Toggle_ON":
                ChangeNote(true);
                break;
            case "Toggle_OFF":
                ChangeNote(false);
                break;
        }
    }
   
    private void ChangeNote(bool value)
    {
        // Stores true as 1 and false as 0 under the PlayerPrefs key, then passes the bool itself
        // to GameStart.
        int inputValue = value == true ? 1 : 0;

        PlayerPrefs.SetInt("isEnbaleTip", inputValue);
        GameStart.Instance.SetNoticeTip(value,DataReader.refresh);
    }
    private void ChangeMusicVolume(object param)
    {
        AudioTool.musicVolume = view.settingView.musicVolume;
    }

    private void ResetMusicVolume()
    {
        AudioTool.musicVolume = defaultMusicVolume;
        view.settingView.musicVolume = defaultMusicVolume;
    }

    private void ChangeSoundVolume(object param)
    {
        AudioTool.soundVolume = view.settingView.soundVolume;
    }

    private void ResetSoundVolume()
    {
        AudioTool.soundVolume = defaultSoundVolume;
        view.settingView.soundVolume = defaultSoundVolume;
    }

   
}
