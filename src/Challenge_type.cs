public static class Challenge_type
{
    /// <summary>
    /// Trial chapters are the hard battle type, stored as chapter + 50.
    /// </summary>
    public const UIDataManager.BattleType experience = UIDataManager.BattleType.Hard;
}
