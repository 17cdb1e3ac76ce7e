using ProtoBuf;

/// <summary>
/// 天赋书配置
/// </summary>
[ProtoContract]
public class KillBookConfig : ConfigBaseItem
{
    /// <summary>
    /// 天赋书名称
    /// </summary>
    [ProtoMember(2)]
    public string Name;
    /// <summary>
    /// 在哪一类副本中获取
    /// </summary>
    [ProtoMember(3)]
    public int GetTalent;
    /// <summary>
    /// 用于提升哪个技能点
    /// </summary>
    [ProtoMember(4)]
    public string ForTalent;
    /// <summary>
    /// 使用书的数目
    /// </summary>
    [ProtoMember(5)]
    public int Count;
    /// <summary>
    /// 转换成天赋点
    /// </summary>
    [ProtoMember(6)]
    public int ToTalent;
    /// <summary>
    /// 描述
    /// </summary>
    [ProtoMember(7)]
    public string ShowTips;
	/// <summary>
	/// 显示等级
	/// </summary>
	[ProtoMember(8)]
	public int ShowLevel;
    /// <summary>
    /// Count and ToTalent default to 0 unless loaded.
    /// </summary>
    public KillBookConfig()
    {

    }
}

/// <summary>
/// 天赋书简单配置
/// </summary>
[ProtoContract]
public class KillBookSimpleConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string BookForTalent;

    [ProtoMember(3)]
    public int BookCount;

    public KillBookSimpleConfig()
    {

    }

    /// <summary>
    /// Only count and target talent are carried over; other fields stay default.
    /// </summary>
    public KillBookConfig ToKillBookConfig()
    {
        return new KillBookConfig()
        {
            Count = this.BookCount,
            ForTalent = this.BookForTalent
        };
    }
}
