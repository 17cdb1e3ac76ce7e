/*
 * Drives the fight HUD: an auto-fight toggle, a three-step speed slider, an animated coin counter,
 * the treasure label, a fade to black and the exit path. Settings are shared through DataSource
 * (BAutoFight, SpeedValue, TimeValue). They are saved per user in PlayerPrefs under the user name
 * followed by "SpeedControl" or "BAutoFight". The calls run in this order: SetByLevel unlocks
 * features from the role's limits, StartSetTimeScale restores saved settings and applies
 * Time.timeScale, SetTimeScale runs whenever the slider moves, and ExitSetTimeScale resets time
 * and saves on leaving.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class PlotManagerCom : MonoBehaviour
{
    public TimeCount Clock;
    public GameObject PauseButton;
    public GameObject SkillBackSprite;
    public FightSignal FightSignal;
    public Recover Recover;
    public UIPanel FadeIn;
    public GameObject ScreenMask;
    public GameObject HintServerError;
    public GameManager GameManager;
    public UISprite AutoBtn;
    public UISlider SpeedControl;
    public UiSkillManager UiSkillManager;
    public UILabel CoinNum;
    public UILabel TreasureNum;
    public UICamera FightUiCamera;
    public Transform TreasurePos;
    public GameObject Coin;
    public GameObject Treasure;
    public GameObject SpeedControlButton;
    public GameObject SpeedControlNum;
    public GameObject AutoEfs;
    /// <summary>
    /// Mirrors DataSource.BAutoFight for the toggle; StartSetTimeScale copies the saved value in,
    /// so the first click flips from the right state.
    /// </summary>
    private bool _bAuto = false;
    private int _coinNum = 0;
    /// <summary>
    /// Coin count reached by the last finished tween, used as the start of the next one.
    /// </summary>
    private int _coinNum2 = 0;
    private int _fightCount = 0;
    private int _treasureNum = 0;
    [SerializeField]
    private bool _bSpeed2;
    [SerializeField]
    private bool _bSpeed3;
    /// <summary>
    /// Set by SetByLevel when the role's FightAuto limit is above zero; while false the auto button
    /// only shows the lock hint.
    /// </summary>
    private bool _bAutoOpen;


    void Awake()
    {
        // Turning auto on also calls UiSkillManager.AutoBtnClick; turning it off only clears the
        // flag, sprite and effect.
        UIEventListener.Get(AutoBtn.gameObject).onClick = (go) =>
        {
            _bAuto = !_bAuto;
            if (_bAutoOpen)
            {
                if (_bAuto)
                {
                    UiSkillManager.AutoBtnClick();
                    DataSource.BAutoFight = true;
                    AutoBtn.spriteName = "AutoFight";
                    AutoEfs.SetActive(true);
                }
                else
                {
                    DataSource.BAutoFight = false;
                    AutoBtn.spriteName = "AutoFighting";
                    AutoEfs.SetActive(false);
                }
            }
            else
            {
                string str = UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.FightAuto).Discribe;
                UITool.ShowFloatMsg(str);
            }
        };
        SpeedControl.alpha = 0.5f;
        // While the slider button is held, the number display shows and the slider is fully
        // opaque; on release it returns to half alpha.
        UIEventListener.Get(SpeedControlButton).onPress = (go, state) =>
        {
            SpeedControlNum.SetActive(state);
            SpeedControl.alpha = state ? 1 : 0.5f;
        };
    }

    public void ActiveExitButton()
    {
        // Before the server reply has arrived, WaitGetServerMs polls for it and then calls this
        // method again.
        if (GameManager.HasGetServerMs)
        {
            if (DataSource.HasAidHero)
            {
                Facade.Instance.SendNotification("FRIEND_ADD_AID", UIDataManager.Instance.AidRole);
            }
        }
        else
        {
            StartCoroutine(WaitGetServerMs());
        }
    }

    public void Exit(GameObject ob = null)
    {
        // Time.timeScale is reset because the speed slider may have left it at 1.75 or 2.3.
        GameManager.ExitFightScenceFail();
        Time.timeScale = 1;
    }

    public void FailConnect()
    {
        Facade.Instance.SendNotification("OPEN_LOGIN");
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so at a raised time scale the real wait between checks is
    /// shorter; the loop ends after the first successful check.
    /// </summary>
    IEnumerator WaitGetServerMs()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (GameManager.HasGetServerMs)
            {
                ActiveExitButton();
                break;
            }
        }
    }

    public void ExitSetTimeScale()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetFloat(UIDataManager.Instance.user.name + "SpeedControl", DataSource.SpeedValue);
        PlayerPrefs.SetInt(UIDataManager.Instance.user.name + "BAutoFight", DataSource.BAutoFight ? 1 : 0);

    }

    public void StartSetTimeScale()
    {
        // Keys missing for a new user leave the current DataSource values in place.
        if (PlayerPrefs.HasKey(UIDataManager.Instance.user.name + "SpeedControl"))
        {
            DataSource.SpeedValue = PlayerPrefs.GetFloat(UIDataManager.Instance.user.name + "SpeedControl");
        }
        if (PlayerPrefs.HasKey(UIDataManager.Instance.user.name + "BAutoFight"))
        {
            DataSource.BAutoFight = (PlayerPrefs.GetInt(UIDataManager.Instance.user.name + "BAutoFight") == 1);
        }

        AutoBtn.spriteName = DataSource.BAutoFight ? "AutoFight" : "AutoFighting";
        _bAuto = DataSource.BAutoFight;
        AutoEfs.SetActive(DataSource.BAutoFight);
        // In PVP and FIELD the button is shown as auto and its collider is disabled so it can't be
        // toggled; DataSource.BAutoFight itself keeps the restored value.
        if (GameManager.GAMEMODE == GameManager.GameMODE.PVP || GameManager.GAMEMODE == GameManager.GameMODE.FIELD)
        {
            AutoBtn.spriteName = "AutoFight";
            AutoEfs.SetActive(true);
            AutoBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
        }

        SpeedControl.value = DataSource.SpeedValue;
        // Maps the stored slider step straight to a time scale, without checking the unlocks from
        // SetByLevel.
        Time.timeScale = SetMyTimeScale(DataSource.SpeedValue);
    }

    public void SetBlack()
    {
        FadeIn.gameObject.SetActive(true);
        FadeIn.GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// Flags are only ever set to true here, so repeated calls keep earlier unlocks.
    /// </summary>
    public void SetByLevel()
    {
        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.FightAuto) && UIDataManager.Instance.role.LimitDic[LimitIdEum.FightAuto] > 0)
        {
            _bAutoOpen = true;
        }
        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.FightSpeedUp2) && UIDataManager.Instance.role.LimitDic[LimitIdEum.FightSpeedUp2] > 0)
        {
            _bSpeed2 = true;
        }
        if (UIDataManager.Instance.role.LimitDic.ContainsKey(LimitIdEum.FightSpeedUp3) && UIDataManager.Instance.role.LimitDic[LimitIdEum.FightSpeedUp3] > 0)
        {
            _bSpeed3 = true;
        }
        AutoBtn.gameObject.SetActive(true);
        SpeedControl.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each call shows more of the total: the first shows 20%, the second 50% and the third all of
    /// it, truncated to int. For num 100 the counter runs 0→20, then 20→50, then 50→100. From the
    /// fourth call on no case matches, and _coinNum keeps its value.
    /// </summary>
    public void SetCoinNum(int num)
    {
        _fightCount += 1;
        switch (_fightCount)
        {
            case 1:
                _coinNum = (int)(num * 0.2f);
                break;
            case 2:
                _coinNum = (int)(num * 0.5f);
                break;
            case 3:
                _coinNum = num;
                break;
        }

        // Counts from the last finished value to the target over 1.3 s. _coinNum2 updates only on
        // completion, so a call made while a tween is running starts from the older value.
        LeanTween.value(gameObject, x =>
        {
            int coin = (int)x;
            CoinNum.text = coin.ToString();
        }, _coinNum2, _coinNum, 1.3f).setOnComplete(() =>
        {
            _coinNum2 = _coinNum;
        });
    }

    public void SetTreasure(int num)
    {
        TreasureNum.text = num.ToString();
    }

    /// <summary>
    /// The slider has three steps: 0, 0.5 and 1 map to time scales 1, 1.75 and 2.3. A step that
    /// isn't unlocked snaps back to the highest allowed one.
    /// </summary>
    public void SetTimeScale()
    {
        if (SpeedControl.value == 0)
        {
            DataSource.TimeValue = 1f;
            DataSource.SpeedValue = 0;
        }
        // Step 0.5 without _bSpeed2 shows the FightSpeedUp2 hint and falls back to step 0.
        if (SpeedControl.value == 0.5)
        {
            if (_bSpeed2)
            {
                DataSource.SpeedValue = 0.5f;
                DataSource.TimeValue = 1.75f;
            }
            else
            {
                string str = UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.FightSpeedUp2).Discribe;
                UITool.ShowFloatMsg(str);
                SpeedControl.value = 0;
                DataSource.TimeValue = 1f;
                DataSource.SpeedValue = 0;
            }

        }
        // Step 1 without _bSpeed3 falls back to 0.5 (scale 1.75) with the FightSpeedUp3 hint if
        // _bSpeed2 is set, or to 0 with no hint if neither is set.
        if (SpeedControl.value == 1)
        {
            if (_bSpeed3)
            {
                DataSource.TimeValue = 2.3f;
                DataSource.SpeedValue = 1;
            }
            else if (_bSpeed2)
            {
                string str = UIDataManager.Instance.GetRolLimitConfig(LimitIdEum.FightSpeedUp3).Discribe;
                UITool.ShowFloatMsg(str);
                SpeedControl.value = 0.5f;
                DataSource.SpeedValue = 0.5f;
                DataSource.TimeValue = 1.75f;
            }
            else
            {
                SpeedControl.value = 0;
                DataSource.TimeValue = 1f;
                DataSource.SpeedValue = 0;
            }
        }
        // Any other slider value leaves DataSource.TimeValue unchanged, and that value is
        // reapplied.
        Time.timeScale = DataSource.TimeValue;
    }

    /// <summary>
    /// Same step-to-scale mapping as SetTimeScale; any value other than 0.5 or 1 gives 1.
    /// </summary>
    float SetMyTimeScale(float speedvalue)
    {
        if (speedvalue == 0.5)
            return 1.75f;
        if (speedvalue == 1)
            return 2.3f;
        return 1;
    }
}
