using ProtoBuf;
/// <summary>
/// 社团成员config
/// </summary>
[ProtoContract]
public class SociatyMemberConfig : ConfigBaseItem
{
    /// <summary>
    /// 属于那一个社团的id
    /// </summary>
    [ProtoMember(2)]
    public string SociatyId;

    /// <summary>
    /// Member entry; PassVerify false means the application is still pending.
    /// </summary>
    [ProtoMember(3)]
    public int Level;

    [ProtoMember(4)]
    public int Contribution;

    [ProtoMember(5)]
    public long JoinTime;
    /// <summary>
    /// false 没有被通过 true被通过
    /// </summary>
    [ProtoMember(6)]
    public bool PassVerify;

    [ProtoMember(7)]
    public SociatyMemberJob Job;

    [ProtoMember(8)]
    public string Name;

    /// <summary>
    /// 最后一次登陆时间
    /// </summary>
    [ProtoMember(9)]
    public long LastLoginTime;

    public SociatyMemberConfig()
        : base()
    { }
}
