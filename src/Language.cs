/// <summary>
/// Display texts. JobSign is indexed by HeroConfig.Character, CountrySign by Country - 1,
/// UpgradeModeDetail by the upgrade mode and CardBuyType by the single-draw GetNewCardType.
/// </summary>
public static class Language
{
    public static string[] JobSign = { "战士", "射手", "法师" };

    public static string[] CountrySign = { "蜀", "吴", "魏", "群" };

    public static string[] UpgradeModeDetail =
    {
        "普通强化：每点经验消耗2金币",
        "特级强化：每点经验消耗4金币",
        "神级强化：消耗20元宝，获得1.5倍经验"
    };

    // 1 and 3 are not draw types.
    public static string[] CardBuyType =
    {
        "消耗友情点招募武将",
        "",
        "消耗元宝招募武将",
        "",
        "消耗元宝招募名将",
        "消耗元宝十连招募名将"
    };
}
