/// <summary>
/// Kind of a stage formation. ZhouA to ZhouD are the weekly dungeons of weeks one to four of the
/// month; RoleInfo.FightZhenTiks keys the last fight time by it. Normal (0, the wire default) is
/// any other stage, which opens on the days its Cyclest names.
/// </summary>
public enum ZhenType
{
    Normal,
    ZhouA,
    ZhouB,
    ZhouC,
    ZhouD
}
