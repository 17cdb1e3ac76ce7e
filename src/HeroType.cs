/// <summary>
/// Role badge of a card (HeroConfig.HeroType): tank, support, area attack, healer or general, each
/// in three grades. weidin means no role, and the badge is hidden.
/// </summary>
public enum HeroType
{
    weidin,
    RoudunLow,
    RoudunNormal,
    RoudunHeight,
    FuzhuLow,
    FuzhuNormal,
    Fuzhuheight,
    QungongLow,
    QungongNormal,
    QungongHeight,
    ZhiliaoLow,
    ZhiliaoNormal,
    ZhiliaoHeight,
    MengjiangLow,
    MengjiangNormal,
    MengjiangHeight
}
