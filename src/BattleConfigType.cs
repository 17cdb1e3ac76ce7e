/// <summary>
/// Saved line-up slots, used as keys of UIDataManager.battleDic. FightList is the main PVE team.
/// </summary>
public enum BattleConfigType
{
    FightList = 1
}
