using ProtoBuf;

/// <summary>
/// 通关获得奖励配置
/// </summary>
[ProtoContract]
public class StarPasssConfig : ConfigBaseItem
{
    /// <summary>
    /// 所属章节
    /// </summary>
    [ProtoMember(2)]
    public int Chapter;
    /// <summary>
    /// 奖励描述
    /// </summary>
    [ProtoMember(3)]
    public string Goods;
    /// <summary>
    /// 需要的通关条件
    /// </summary>
    [ProtoMember(4)]
    public int Condition;
}
