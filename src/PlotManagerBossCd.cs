/*
 * Animates the boss skill cooldown bar with LeanTween. The fill runs up to 0.9 over _bossCd
 * seconds. The speed-up, delay and continue methods shift the fill and then start a new tween for
 * the time that remains; all but CD_Continue cancel the running tween first. For a passive-skill
 * boss no cooldown tween runs; the bar instead shows the awakening value, polled every 0.5
 * seconds. SetBossCd must run first, since the other methods read _bossCd and ResetCd reuses
 * infoData.
 */
using UnityEngine;

public class PlotManagerBossCd : MonoBehaviour
{
    /// <summary>
    /// 技能Cday游戏物体
    /// </summary>
    public GameObject ObCdbar;
    /// <summary>
    /// cday游戏物体的UISprite
    /// </summary>
    UISprite _cdBar;
    /// <summary>
    /// 技能cd
    /// </summary>
    int _bossCd;
    RoleData infoData;
    int _resetCount;
    int _c;
    int _s;
    float _bossJueXingvalue;

#region

    void Awake()
    {
        // ObCdbar must be assigned, or GetComponent throws here.
        _cdBar = ObCdbar.GetComponent<UISprite>();
    }
#endregion

    public void SetBossCd(RoleData info)
    {
        if (info == null)
        {
            return;
        }
        infoData = info;
        //被动没有cd条,有觉醒
        if (info.IsBeiDongSkill == 1)
        {
            // Halfway between red and yellow, marking the bar as an awakening meter instead of a
            // cooldown.
            _cdBar.color = Color.Lerp(Color.red, Color.yellow, 0.5f);
            // Runs at once and then every 0.5 seconds.
            InvokeRepeating("BossJueXingCdRun", 0, 0.5f);
        }
        else
        {
            // Only the first boss-mode cooldown, before any ResetCd, starts half done. With a base
            // of 10, SkillCd_Current becomes 5 and the bar tweens from 0.5 to 0.9 over 10 seconds;
            // a base of 9 gives 4 through integer division.
            if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS && _resetCount == 0)
            {
                //boss第一次cd设置为正常Boss的一半
                info.SkillCd_Current = info.SkillCD_Base / 2;
                _bossCd = info.SkillCD_Base;
                LeanTween.value(gameObject, x => _cdBar.fillAmount = x, 0.5f, 0.9f, _bossCd);
            }
            else
            {
                info.SkillCd_Current = info.SkillCD_Base;
                _bossCd = info.SkillCD_Base;
                LeanTween.value(gameObject, x => _cdBar.fillAmount = x, 0f, 0.9f, _bossCd);
            }
        }
    }
    void BossJueXingCdRun()
    {
        // The target is the awakening value × 0.9, capped at 0.9; a value of 0.5 gives 0.45, and
        // 1.2 gives 1.08, which is capped to 0.9.
        LeanTween.value(gameObject, x => _cdBar.fillAmount = x, _bossJueXingvalue, infoData.HeroJueXingValue() * 0.9f > 0.9f ? 0.9f: infoData.HeroJueXingValue() * 0.9f, 0.3f);
        // Stored so the next poll animates from this value.
        _bossJueXingvalue = infoData.HeroJueXingValue() * 0.9f > 0.9f ? 0.9f : infoData.HeroJueXingValue() * 0.9f;
    }
    /// <summary>
    /// Boss暂停运转Cd
    /// </summary>
    public void StopCd()
    {
        // Freezes the bar at its current fill; CD_Continue resumes from there.
        LeanTween.cancel(gameObject);
    }
    /// <summary>
    /// Boss重置Cd
    /// </summary>
    public void ResetCd()
    {
        if (_cdBar == null) return;
        _cdBar.fillAmount = 0;
        //重置次数+1
        _resetCount++;
        SetBossCd(infoData);
    }
    /// <summary>
    /// Boss继续运转Cd
    /// </summary>
    public void CD_Continue()
    {
        if (_cdBar == null) return;
        // Treats 1.0 as full when it works out the time left, while the tween still ends at 0.9;
        // _bossCd 10 with fill 0.45 leaves 10 − 4.5 = 5.5 seconds.
        float time = _bossCd - _cdBar.fillAmount * _bossCd;
        float v = _cdBar.fillAmount;
        LeanTween.value(gameObject, x => _cdBar.fillAmount = x, v, 0.9f, time);
    }
    /// <summary>
    /// Boss技能加速
    /// </summary>
    public void SkillCdUpSpeed(int i)
    {
        if (_cdBar == null) return;
        // Converts percentage points to fill: 20 adds 0.2.
        double val = i * 0.01;
        // A boost that reaches the 0.9 full mark pins the bar full, and no tween restarts.
        if (_cdBar.fillAmount + (float)val >= 0.9f)
        {
            LeanTween.cancel(gameObject);
            _cdBar.fillAmount = 0.9f;
            return;
        }
        LeanTween.cancel(gameObject);
        _cdBar.fillAmount += (float)val;
        // Example: _bossCd 10 and fill 0.3 + 0.2 = 0.5 give t = 5, so 5 seconds remain.
        float t = _cdBar.fillAmount * _bossCd;
        float time = _bossCd - t;
        LeanTween.value(gameObject, x => _cdBar.fillAmount = x, _cdBar.fillAmount, 0.9f, time);
    }
    /// <summary>
    /// boss技能加速秒
    /// </summary>
	public void SkillCdUpSpeedMiao(int val)
	{
        if (_cdBar == null) return;
        // Compares elapsed seconds plus val with the full cooldown. With _bossCd 10, fill 0.5 and
        // val 3, the sum is 8, so the fill becomes 0.8 with 2 seconds left.
        if (_cdBar.fillAmount * _bossCd + val >= _bossCd)
        {
            LeanTween.cancel(gameObject);
            _cdBar.fillAmount = 0.9f;
            return;
        }
        LeanTween.cancel(gameObject);
        // Turns seconds into a fraction of the fill, 3 of 10 becoming 0.3.
        float v = (float)val / (float)_bossCd;
        _cdBar.fillAmount += v;
        float t = _cdBar.fillAmount * _bossCd;
        float time = _bossCd - t;
        LeanTween.value(gameObject, x => _cdBar.fillAmount = x, _cdBar.fillAmount, 0.9f, time);

    }
    /// <summary>
    /// BOss技能延迟
    /// </summary>
    public void SkillCdDelay(int i)
    {
        if (_cdBar == null) return;

        LeanTween.cancel(gameObject);
        // Percentage points taken off the fill; with _bossCd 10, fill 0.6 − 0.1 = 0.5, which
        // leaves 5 seconds to the new tween.
        double val = (i * 0.01);
        _cdBar.fillAmount -= (float)val;
        float t = _bossCd * _cdBar.fillAmount;
        float time = _bossCd - t;

        LeanTween.value(gameObject, x => _cdBar.fillAmount = x, _cdBar.fillAmount, 0.9f, time);
    }
}
