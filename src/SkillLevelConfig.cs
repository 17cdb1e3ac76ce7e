using ProtoBuf;

/// <summary>
/// 技能等级配置
/// </summary>

[ProtoContract]
public class SkillLevelConfig:ConfigBaseItem
{
    /// <summary>
    /// 技能等级
    /// </summary>
    [ProtoMember(2)]
    public int Level;
    /// <summary>
    /// 需要的金币
    /// </summary>
    [ProtoMember(3)]
    public int Coin;

}
