using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 副技能配置
/// </summary>
public class AssistSkillConfig : ConfigBaseItem
{
    /// <summary>
    /// 技能名
    /// </summary>
    [ProtoMember(2)]
    public string Name;

    /// <summary>
    /// 描述
    /// </summary>
    [ProtoMember(3)]
    public string Desc;

    /// <summary>
    /// 技能效果
    /// </summary>
    [ProtoMember(4)]
    public List<int> Values;

    /// <summary>
    /// Values starts empty rather than null so readers can iterate it without a check.
    /// </summary>
    public AssistSkillConfig()
    {
        Values = new List<int>();
    }
}
