using ProtoBuf;

/// <summary>
/// 卡牌信息
/// </summary>
[ProtoContract]
public class CardInfo
{
    /// <summary>
    /// 名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 品质
    /// </summary>
    public int Quality;
    /// <summary>
    /// 等级
    /// </summary>
    public int Level;
}
