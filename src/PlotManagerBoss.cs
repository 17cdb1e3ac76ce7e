/*
 * Drives the boss panel of a fight. Setup fills in the name label and icon and stores the max HP.
 * HpChange and SetHp map current HP onto the HP bar fill, where a full bar is a fill of 0.9 rather
 * than 1. _revalue keeps the last fill target, so each HpChange tween starts where the previous
 * one was aimed. All cooldown calls pass straight to PlotManagerBossCd, and a fill of 0.9 means
 * full there too. Start must cache the components, and Setup must set _hpMax, before any HP call.
 */
using UnityEngine;

public class PlotManagerBoss : MonoBehaviour
{
    public GameManager GameManager;
    /// <summary>
    /// 显示Boss的游戏物体
    /// </summary>
    public GameObject Boss;
    /// <summary>
    /// 当前hpbar游戏物体
    /// </summary>
    public GameObject ObHpbar;
    /// <summary>
    /// 当前icon游戏物体
    /// </summary>
    public GameObject ObBossicon;
    /// <summary>
    /// 当前Boss皮肤
    /// </summary>
    public GameObject ObBosslowblood;
    /// <summary>
    /// 当前 Boss死亡皮肤
    /// </summary>
    public GameObject ObBossdie;
    /// <summary>
    /// Boss昵称Label
    /// </summary>
    public UILabel BossnameLabel;
    /// <summary>
    /// plotManagerCd脚本
    /// </summary>
    public PlotManagerBossCd PlotManagerBossCd;
    /// <summary>
    /// hpbar游戏物体的UISprite
    /// </summary>
    UISprite _hpBar;
    /// <summary>
    /// icon的texture
    /// </summary>
    UITexture _bossIcon;
    /// <summary>
    /// boss总血量
    /// </summary>
    int _hpMax;
    /// <summary>
    /// boss的cd
    /// </summary>
    int _bossCd;
    /// <summary>
    /// cardId
    /// </summary>
    string _cardId;
    /// <summary>
    /// 没变之前的值
    /// </summary>
    float _revalue;
#region
    /// <summary>
    /// Hides the death skin and caches the bar and icon components; ObHpbar and ObBossicon must be
    /// assigned, or GetComponent throws.
    /// </summary>
    void Start()
    {
        ObBossdie.SetActive(false);
        _hpBar = ObHpbar.GetComponent<UISprite>();
        _bossIcon = ObBossicon.GetComponent<UITexture>();
    }
#endregion
    void SetIcon(string cardId)
    {
        if (_bossIcon != null)
        {
            // Icons load from Resources by card id with a C prefix; if nothing loads, the as-cast
            // leaves mainTexture null.
            _bossIcon.mainTexture = Resources.Load("FightHeroIcon/C" + cardId) as Texture;
        }
    }

    public void Setup(RoleData roleData)
    {
        //血量
        _hpMax = roleData.HpMax;
        // Kept so the icon is chosen by the role's hero id.
        _cardId = roleData.HeroId;
        if (BossnameLabel != null)
        {
            BossnameLabel.text = roleData.Name + " LV " + roleData.Level;
        }
        //Icon
        SetIcon(_cardId);
    }
    public void SetBossCd(RoleData roleData)
    {        
        PlotManagerBossCd.SetBossCd(roleData);
    }

    public void HpChange(int hp)
    {
        // Stops any fill tween still running on this object, so two HP changes never animate the
        // bar at once.
        LeanTween.cancel(gameObject);
        if (_hpBar == null) return;

        // Example: hp 500 of _hpMax 1000 gives 0.5 × 0.9 = 0.45.
        float value = (float)hp / (float)_hpMax * 0.9f;
        // Animates from the previous target to the new one over 0.3 seconds.
        LeanTween.value(gameObject, x => _hpBar.fillAmount = x, _revalue, value, 0.3f);
        _revalue = value;

        if (ObBosslowblood != null)
        {
            // Reads the bar's current fill, which the tween just started has not necessarily
            // reached; 0.18 is 20% of the 0.9 full scale.
            if (_hpBar.fillAmount <= 0.18)
            {
                ObBosslowblood.GetComponent<TweenAlpha>().enabled = true;
            }
        }

        if (ObBossdie != null)
        {
            // At zero or negative HP the low-blood skin is hidden, the death skin shown and the
            // cooldown bar frozen.
            if (hp <= 0)
            {
                if (ObBosslowblood != null)
                    ObBosslowblood.SetActive(false);

                ObBossdie.SetActive(true);
                StopCd();
            }
        }
    }

    public void SetHp(int hp)
    {
        // Sets the fill at once, with no tween, and records it so the next HpChange tweens from
        // here.
        float value = (float)hp / (float)_hpMax * 0.9f;
        _revalue = value;
        _hpBar.fillAmount = value;
    }

    /// <summary>
    /// boos暂停Cd
    /// </summary>
    public void StopCd()
    {
        PlotManagerBossCd.StopCd();
    }
    /// <summary>
    /// boss继续Cd
    /// </summary>
    public void CD_Continue()
    {
        PlotManagerBossCd.CD_Continue();
    }
    /// <summary>
    /// boss重置Cd
    /// </summary>
    public void ResetCd()
    {
        PlotManagerBossCd.ResetCd();
    }

    /// <summary>
    /// BOSS技能加速
    /// </summary>
    public void SkillCdUpSpeed(int i)
    {
        // i is in percentage points of bar fill.
        PlotManagerBossCd.SkillCdUpSpeed(i);
    }

    /// <summary>
    /// boss技能加速秒
    /// </summary>
    public void SkillCdUpSpeedMiao(int val)
    {
        // val is in seconds of cooldown.
        PlotManagerBossCd.SkillCdUpSpeedMiao(val);
    }
    public void SkillCdDelay(int i)
    {
        // i is in percentage points removed from the fill.
        PlotManagerBossCd.SkillCdDelay(i);
    }

}
