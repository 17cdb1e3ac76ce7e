/// <summary>
/// Kinds of reward. Coin, the default, shares the small currency icon with Diamond and Point.
/// Killbook and Skillbook are KillBook (技能书), TalentBag and TalentPoint are SPBag (天赋点包):
/// the reward parsers write those names, while the shops and views test KillBook and SPBag.
/// </summary>
public enum RewardType
{
    Coin,
    Diamond,
    Point,
    CardDic,
    Exp,
    Fatigue,
    FragDic,
    LiLian,
    WinCount,
    SP,
    Multi,
    ZhuLingStone,
    KillBook,
    Killbook = KillBook,
    Skillbook = KillBook,
    SPBag,
    TalentBag = SPBag,
    TalentPoint = SPBag
}
