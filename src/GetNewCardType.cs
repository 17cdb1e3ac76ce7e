/// <summary>
/// Card draws. The numbers are StoreGetCardView's price keys: Tab.point1 and Tab.point3, then 4 and
/// 5 for the famous draws.
/// </summary>
public enum GetNewCardType
{
    Point = 0,
    Diamond = 2,
    ProbDiamond = 4,
    ProbDiamond10 = 5
}
