public static class JobType
{
    /// <summary>
    /// The one rank that may dissolve the guild.
    /// </summary>
    public const SociatyMemberJob One = SociatyMemberJob.Chairman;
}
