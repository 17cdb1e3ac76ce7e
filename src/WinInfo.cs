using ProtoBuf;

/// <summary>
/// 战阵胜场配置
/// </summary>
[ProtoContract]
public class WinInfo
{
    /// <summary>
    /// 章节
    /// </summary>
    [ProtoMember(1)]
    public int Chapter;
    /// <summary>
    /// 战场
    /// </summary>
    [ProtoMember(2)]
    public int Stage;
    /// <summary>
    /// 星级（只有曾经挑战成功过，这里会存入具体的值，没有成功过就是0）
    /// </summary>
    [ProtoMember(3)]
    public int Star;
    /// <summary>
    /// 胜场
    /// </summary>
    [ProtoMember(4)]
    public int Count;

    /// <summary>
    /// Tag 5 is skipped; keep tags stable for stored data.
    /// </summary>
    [ProtoMember(6)]
    public string TeamerId;
}
