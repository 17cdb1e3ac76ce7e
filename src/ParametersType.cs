/// <summary>
/// What a ZhuLing stone upgrade row gives: life growth, attack growth, or the upgrade count.
/// </summary>
public enum ParametersType
{
    GrowthLife,
    GrowthAttack,
    UpgradeCount
}
