using ProtoBuf;

[ProtoContract]
public class ChargeConfig : ConfigBaseItem
{
    /// <summary>
    /// 人民币价格
    /// </summary>
    [ProtoMember(2)]
    public int money;
    /// <summary>
    /// 钻石
    /// </summary>
    [ProtoMember(3)]
    public int diamond;

    /// <summary>
    /// 赠送的钻石
    /// </summary>
    [ProtoMember(4)]
    public int gift;

    /// <summary>
    /// 是否是首冲礼包
    /// </summary>
    [ProtoMember(5)]
    public int IsFirstGift;

    /// <summary>
    /// 道具名
    /// </summary>
    [ProtoMember(6)]
    public string Name;
    /// <summary>
    /// 道具描述
    /// </summary>
    [ProtoMember(7)]
    public string ItemInfo;
    /// <summary>
    /// 道具图片ID
    /// </summary>
    [ProtoMember(8)]
    public string ItemIco;

}
