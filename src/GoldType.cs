/// <summary>
/// StatisticsManager.GoldType codes: 51 to 57 are diamond purchases.
/// </summary>
public static class GoldType
{
    public const int buygood = 55;
}
