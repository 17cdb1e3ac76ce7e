/// <summary>
/// Guild ranks, lowest first; the member list sorts by rank, highest first.
/// </summary>
public enum SociatyMemberJob
{
    Normal,
    Members,
    Eliter,
    Vice_Chairman,
    Chairman
}
