/// <summary>
/// What a task counts.
/// </summary>
public enum PermitType
{
    /// <summary>
    /// The members have no explicit values, so they number from 0 in order, UpgradeCard 0 to Lilian
    /// 21.
    /// </summary>
    UpgradeCard,
    Evolve,
    Win,
    AllWin,
    GetNewCard,
    Charge,
    OneCharge,
    Fatigue,
    WinCycle,
    WinEnemy,
    WinToFloor,
    SkillUpdate,
    Combin,
    Jjc,
    JjcRank,
    SkillUpdateTimes,
    Friend,
    Level,
    GetHero,
    Sociaty,
    zhuling,
    Lilian
}
