/// <summary>
/// The shops: DiamondNum is the gold shop, PointNum the friend shop. Vip5Num and Vip8Num are the
/// VIP-gated items.
/// </summary>
public enum ShopItemType
{
    CoinNum,
    DiamondNum,
    Vip5Num,
    Vip8Num,
    WinNum,
    LilianNum,
    PointNum
}
