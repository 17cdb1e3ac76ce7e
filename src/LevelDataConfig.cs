using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class LevelDataConfig : ConfigBaseItem
{
    /// <summary>
    /// 等级
    /// </summary>
    [ProtoMember(2)]
    public int Level;
    /// <summary>
    /// 对应Quality下升下一级所需要的经验
    /// </summary>
    [ProtoMember(3)]
    public List<int> LevelUpExp;
    /// <summary>
    /// 对应Quality下献祭牺牲的经验
    /// </summary>
    [ProtoMember(4)]
    public List<int> SacrificeExp;
    /// <summary>
    /// 对应Quality下升级所需要的金币
    /// </summary>
    [ProtoMember(5)]
    public List<int> LevelUpCost;
}
