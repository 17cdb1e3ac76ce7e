/// <summary>
/// Sort keys for debris cards; Count, being zero, is the default.
/// </summary>
public enum DebrisCardSortType
{
    Count,
    Country,
    Quality,
    Career,
    Fight,
    CollectTime
}
