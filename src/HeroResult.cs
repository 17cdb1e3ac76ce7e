using System;

/// <summary>
/// One hero's line in a BattleResult.
/// </summary>
[Serializable]
public class HeroResult
{
}
