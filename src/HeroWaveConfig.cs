/*
 * One battle wave of heroes keyed by string; TestHeroWaveConfig has the same shape without
 * protobuf attributes.
 */
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 兵种对战阶段配置
/// </summary>
[ProtoContract]
public class HeroWaveConfig
{
    /// <summary>
    /// 兵种配置的Key以preit开头的都是PVE的机器人兵种
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<string, HeroConfig> Heros;
}

public class TestHeroWaveConfig
{
    public Dictionary<string, HeroConfig> Heros;
}
