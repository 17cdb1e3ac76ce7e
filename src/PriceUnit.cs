/// <summary>
/// A compile-time alias for UnitType.FriendPoint used as a price unit.
/// </summary>
public static class PriceUnit
{
    public const UnitType FriendPoint = UnitType.FriendPoint;
}
