/*
 * Wires the settings panel: music and sound sliders with reset buttons, and an on/off notice
 * toggle pair. It forwards each click to delegates that the owner assigns, so the view keeps no
 * settings logic of its own; the notice toggles start from a PlayerPrefs flag.
 */
using UnityEngine;

public class SystemSettingView : BaseView
{
    public VoidDelegate onClickMusicResetBtn;
    public VoidDelegate onClickSoundResetBtn;

    private GameObject musicResetBtn;
    private GameObject soundResetBtn;

    private UISlider musicSlider;
    private UISlider soundSlider;

    /// <summary>
    /// Write-only: each assignment registers the handler on the music slider through
    /// UIChangeEvent.Add rather than replacing a stored delegate.
    /// </summary>
    public ObjectDelegate changeMusic
    {
        set { UIChangeEvent.Add(musicSlider, value); }
    }

    public StringDelegate onClickBtn;
    public ObjectDelegate changeSound
    {
        set { UIChangeEvent.Add(soundSlider, value); }
    }

    /// <summary>
    /// Reads and writes the slider's value directly, so setting it moves the slider.
    /// </summary>
    public float musicVolume
    {
        get { return musicSlider.value; }
        set { musicSlider.value = value; }
    }

    public float soundVolume
    {
        get { return soundSlider.value; }
        set { soundSlider.value = value; }
    }

	private GameObject NoticeOn;
	private GameObject NoticeOff;

    public SystemSettingView(GameObject go)
        : base(go)
    { }

    protected override void InitStatic()
    {
        Transform t = mTrans.Find("Music");
        musicResetBtn = t.Find("Btn_Reset").gameObject;
        musicSlider = t.Find("Slider").GetComponent<UISlider>();

        t = mTrans.Find("Sound");
        soundResetBtn = t.Find("Btn_Reset").gameObject;
        soundSlider = t.Find("Slider").GetComponent<UISlider>();
		NoticeOn = mTrans.Find ("Notice/Toggle_ON").gameObject;
		NoticeOff = mTrans.Find ("Notice/Toggle_OFF").gameObject;

		// The key defaults to 1, so notices show as on when the key was never saved.
		bool isOn = PlayerPrefs.GetInt ("isEnbaleTip", 1) == 1 ? true : false;

		// The two toggles are set to opposite values so exactly one appears selected.
		NoticeOn.GetComponent<UIToggle> ().value = isOn;
		NoticeOff.GetComponent<UIToggle> ().value = !isOn;
    }

    protected override void AddEvent()
    {
        MouseClickEvent btn = MouseClickEvent.Get(musicResetBtn);
        btn.onClick = OnClickMusicResetBtn;

        btn = MouseClickEvent.Get(soundResetBtn);
        btn.onClick = OnClickSoundResetBtn;
		// Both notice toggles share one handler, which passes on the clicked object's name.
		MouseClickEvent.Get(NoticeOn).onClick = OnClickNoticetn;
		MouseClickEvent.Get(NoticeOff).onClick = OnClickNoticetn;
    }

    private void OnClickMusicResetBtn(GameObject source)
    {
        if (onClickMusicResetBtn != null)
        {
            onClickMusicResetBtn();
        }
    }

    private void OnClickSoundResetBtn(GameObject source)
    {
        if (onClickSoundResetBtn != null)
        {
            onClickSoundResetBtn();
        }
    }
	//通知开关点击事件
	private void OnClickNoticetn(GameObject source)
	{
		// The listener gets "Toggle_ON" or "Toggle_OFF" and must tell the choice apart by that
		// name; with no listener the click does nothing.
		if(onClickBtn != null)
		{
			onClickBtn(source.name);
		}
	}
}
