/// <summary>
/// Two donation kinds; Coin is 0, so it is the default value.
/// </summary>
public enum SociatyDonationType
{
    Coin,
    Diamond
}
