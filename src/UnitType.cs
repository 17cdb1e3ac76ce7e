/// <summary>
/// The currency of a price.
/// </summary>
public enum UnitType
{
    Diamond,
    FriendPoint
}
