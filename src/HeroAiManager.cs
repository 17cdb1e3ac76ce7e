using UnityEngine;

/// <summary>
/// The enemy's skill trigger, on every hero. Once SkillCountGo is called it counts the skill
/// cooldown (RoleData.SkillCd_Current, seconds already run) and starts the skill when it is full.
/// It does not count while paused, frozen or stopped, nor for heroes without a cooldown or with a
/// passive skill, which comes from awakening.
/// </summary>
public class HeroAiManager : MonoBehaviour
{
    /// <summary>
    /// True once a team's cooldowns are running in this fight.
    /// </summary>
    public static bool Bwalk;

    private HeroManager _heroManager;
    private RoleData _roleData;
    private bool _counting;
    private bool _stop;
    private float _cdTime;

    public void Setup()
    {
        _heroManager = GetComponent<HeroManager>();
        _roleData = GetComponent<RoleData>();
        Bwalk = false;
    }

    public void SkillCountGo()
    {
        if (_roleData.IsBeiDongSkill == 1 || _roleData.SkillCD_Use <= 0)
        {
            return;
        }
        _cdTime = _roleData.SkillCd_Current;
        _counting = true;
        _stop = false;
        Bwalk = true;
    }

    public void AiCdUp(int percent)
    {
        SetCd(_cdTime + _roleData.SkillCD_Use * percent * 0.01f);
    }

    public void AiCdDown(int percent)
    {
        SetCd(Mathf.Max(0, _cdTime - _roleData.SkillCD_Use * percent * 0.01f));
    }

    public void StopCd()
    {
        _stop = true;
    }

    public void ContinueCd()
    {
        _stop = false;
    }

    /// <summary>
    /// The skill is only asked for when the hero can take it: a refused state change would stop
    /// the hero's walk and attack loops.
    /// </summary>
    void Update()
    {
        if (!_counting || _stop || !DataSource.AnimationTimeNor || _roleData.HasDebuffIce)
        {
            return;
        }
        if (_heroManager.State == HeroManager.MyState.Die)
        {
            _counting = false;
            return;
        }
        SetCd(_cdTime + Time.deltaTime);
        if (_cdTime < _roleData.SkillCD_Use || !_heroManager.GameManager.SkillCanUse
            || _heroManager.DataManager.MySkillBiSha == null || _heroManager.State == HeroManager.MyState.Skill)
        {
            return;
        }
        SetCd(0);
        _heroManager.State = HeroManager.MyState.Skill;
    }

    /// <summary>
    /// The count is read from RoleData once, when it starts, and written back as it runs.
    /// </summary>
    private void SetCd(float seconds)
    {
        _cdTime = seconds;
        _roleData.SkillCd_Current = (int)seconds;
    }
}
