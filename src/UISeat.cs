using UnityEngine;
using System.Collections;

/// <summary>
/// A player hero's skill button under UiSkillManager. It runs the skill cooldown in
/// RoleData.SkillCd_Current (seconds already run); when ready, a press queues the skill with
/// UiSkillManager, which starts it through MyOnClick. A passive hero's button (IsJueXingSkill)
/// has no cooldown and shows the awakening charge instead. The "Cd" child's fill shows what is
/// left of either.
/// </summary>
public class UISeat : MonoBehaviour
{
    public enum State
    {
        CdRun,
        CdWait,
        CdReady,
        SkillGo,
        CdDie
    }

    public State _uiState;
    public UISprite Hp;
    public UITexture HeroIcon;
    public UISprite FrameKuang;
    public BoxCollider BoxCollider;
    public GameObject SkillReadyEffect;
    public bool IsJueXingSkill;

    private HeroManager _hero;
    private UiSkillManager _uiSkillManager;
    private UISprite _cdBar;
    private float _second;

    /// <summary>
    /// A dead hero's button takes no state but Revive's; a passive button only dies.
    /// </summary>
    public State UiState
    {
        get { return _uiState; }
        set
        {
            if (_hero == null || _uiState == State.CdDie || (IsJueXingSkill && value != State.CdDie))
            {
                return;
            }
            _uiState = value;
            switch (value)
            {
                case State.CdReady:
                    _hero.RoleData.SkillCd_Current = _hero.RoleData.SkillCD_Use;
                    SkillReadyEffect.SetActive(true);
                    break;
                case State.SkillGo:
                    _uiSkillManager.QueueWaitUseSkill(this);
                    break;
                case State.CdDie:
                    SkillReadyEffect.SetActive(false);
                    HeroIcon.color = _uiSkillManager.DieColor;
                    break;
            }
            ShowCd();
        }
    }

    void Awake()
    {
        _uiSkillManager = transform.parent.GetComponent<UiSkillManager>();
        _cdBar = transform.Find("Cd").GetComponent<UISprite>();
    }

    public void Setup(HeroManager hero)
    {
        _hero = hero;
        gameObject.SetActive(true);
        _uiState = State.CdWait;
        _second = 0;
        IsJueXingSkill = false;
        HeroIcon.color = Color.white;
        SkillReadyEffect.SetActive(false);
        ShowCd();
    }

    public void SetupBeiDong()
    {
        IsJueXingSkill = _hero.RoleData.IsBeiDongSkill == 1;
        if (IsJueXingSkill)
        {
            ChangeAngryBar(0);
        }
    }

    /// <summary>
    /// In auto fight a ready skill is pressed at once.
    /// </summary>
    void Update()
    {
        if (_hero == null || IsJueXingSkill)
        {
            return;
        }
        if (_uiState == State.CdReady && AutoFight())
        {
            UseSkillNow();
        }
        if (_uiState != State.CdRun)
        {
            return;
        }
        _second += Time.deltaTime;
        if (_second >= 1)
        {
            _second -= 1;
            _hero.RoleData.SkillCd_Current++;
        }
        if (_hero.RoleData.SkillCd_Current >= _hero.RoleData.SkillCD_Use)
        {
            UiState = State.CdReady;
        }
        ShowCd();
    }

    /// <summary>
    /// The NGUI press on the button.
    /// </summary>
    void OnClick()
    {
        UseSkillNow();
    }

    public void UseSkillNow()
    {
        if (_uiState == State.CdReady)
        {
            UiState = State.SkillGo;
        }
    }

    /// <summary>
    /// Starts the queued skill, and the cooldown with it. The skill is only asked for when the hero
    /// can take it, since a refused state change would stop the hero's walk and attack loops; a
    /// press that cannot go now leaves the button ready (auto fight presses it again).
    /// </summary>
    public void MyOnClick()
    {
        RoleData roleData = _hero.RoleData;
        if (roleData.HasDebuffIce || !DataSource.AnimationTimeNor || !_hero.GameManager.SkillCanUse
            || _hero.DataManager.MySkillBiSha == null || _hero.State == HeroManager.MyState.Skill
            || _hero.State == HeroManager.MyState.Die)
        {
            _uiState = State.CdReady;
            return;
        }
        roleData.SkillCd_Current = 0;
        _second = 0;
        _uiState = State.CdRun;
        SkillReadyEffect.SetActive(false);
        ShowCd();
        _hero.DataManager.UseSkill();
    }

    public void StopCd()
    {
        if (_uiState == State.CdRun)
        {
            UiState = State.CdWait;
        }
    }

    public void Cd_Continue()
    {
        if (_uiState == State.CdWait)
        {
            UiState = State.CdRun;
        }
    }

    public void SkillCdUpSpeed(int percent)
    {
        AddCd(_hero.RoleData.SkillCD_Use * percent / 100);
    }

    public void SkillCdUpSpeedMiao(int seconds)
    {
        AddCd(seconds);
    }

    public void SkillCdDelay(int seconds)
    {
        AddCd(-seconds);
    }

    /// <summary>
    /// Only a running or waiting cooldown changes; it becomes ready on its next running frame.
    /// </summary>
    private void AddCd(int seconds)
    {
        if (_uiState != State.CdRun && _uiState != State.CdWait)
        {
            return;
        }
        _hero.RoleData.SkillCd_Current = Mathf.Max(0, _hero.RoleData.SkillCd_Current + seconds);
        ShowCd();
    }

    public void BloodIsLow(bool low)
    {
        Hp.color = low ? Color.red : Color.white;
    }

    /// <summary>
    /// 1: awakened, the charge is spent and the button glows; 0: charging again.
    /// </summary>
    public void ChangeAngryBar(int state)
    {
        SkillReadyEffect.SetActive(state == 1);
        if (state == 1)
        {
            _cdBar.fillAmount = 0;
        }
        else
        {
            SetAngryValue();
        }
    }

    public void SetAngryValue()
    {
        _cdBar.fillAmount = 1 - Mathf.Clamp01(_hero.RoleData.HeroJueXingValue());
    }

    /// <summary>
    /// Shows the awakening for as long as it lasts (RoleData.HasJueXing).
    /// </summary>
    public IEnumerator JueXingUse(RoleData roleData)
    {
        ChangeAngryBar(1);
        while (roleData.HasJueXing && roleData.Hp > 0)
        {
            yield return null;
        }
        ChangeAngryBar(0);
    }

    /// <summary>
    /// The revived hero's cooldown starts again from empty.
    /// </summary>
    public void Revive()
    {
        _uiState = State.CdWait;
        _second = 0;
        _hero.RoleData.SkillCd_Current = 0;
        HeroIcon.color = Color.white;
        Hp.color = Color.white;
        UiState = State.CdRun;
        ShowCd();
    }

    private void ShowCd()
    {
        if (IsJueXingSkill)
        {
            return;
        }
        _cdBar.fillAmount = 1 - Mathf.Clamp01((float)_hero.RoleData.SkillCd_Current / _hero.RoleData.SkillCD_Use);
    }

    /// <summary>
    /// PVP and fief fights always fight by themselves (PlotManagerCom shows auto on there).
    /// </summary>
    private static bool AutoFight()
    {
        return DataSource.BAutoFight || GameManager.GAMEMODE == GameManager.GameMODE.PVP
            || GameManager.GAMEMODE == GameManager.GameMODE.FIELD;
    }
}
