/// <summary>
/// Attack, the default, is the state of a card that was never sorted.
/// </summary>
public enum HeroCardSortType
{
    Attack,
    Attack2,
    Career,
    CollectTime,
    Country,
    Quality,
    Hp,
    Fight,
    Level,
    Leader
}
