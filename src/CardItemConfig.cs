/*
 * Protobuf contract for one card entry, with its name, quality, seen value, display order and a
 * show flag.
 */
using ProtoBuf;

[ProtoContract]
public class CardItemConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public int Quality;
    [ProtoMember(4)]
    public int CardSeen;
    /// <summary>
    /// 显示的顺序
    /// </summary>
    [ProtoMember(5)]
    public int Order;

    [ProtoMember(6)]
    public int IsShow;

    /// <summary>
    /// The empty constructor lets protobuf create an instance before it fills the members.
    /// </summary>
    public CardItemConfig()
        : base()
    {

    }
}
