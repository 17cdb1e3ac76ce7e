/// <summary>
/// Priced purchases. The names equal the server's ShopConfig._id strings.
/// </summary>
public enum BuyShopItemType
{
    BuyCoin,
    BuyFatigue,
    BuyFloorNum,
    BuyHardStageNum,
    BuyJJCNum,
    JJCNum,
    BuyMaxBag,
    DiamondSaoDan,
    ShaoDanNum,
    FiefCostCoin,
    WinPata,
    SociatyDraw,
    ShopRefleshCostByDiamond,
    ShopRefleshCostByPoint,
    ShopRefleshCostByWin,
    ShopRefleshCostByLiLian,
    FreeShopRefleshCostByDiamond,
    FreeShopRefleshCostByPoint,
    FreeShopRefleshCostByWin,
    FreeShopRefleshCostByLiLian
}
