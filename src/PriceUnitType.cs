/// <summary>
/// Point is UnitType.FriendPoint, the same value as PriceUnit.FriendPoint.
/// </summary>
public static class PriceUnitType
{
    public const UnitType Point = UnitType.FriendPoint;
}
