/// <summary>
/// Kind of a stage formation. ZhouA to ZhouD are the weekly dungeons of weeks one to four of the
/// month; RoleInfo.FightZhenTiks keys the last fight time by it.
/// </summary>
public enum ZhenType
{
    ZhouA,
    ZhouB,
    ZhouC,
    ZhouD
}
