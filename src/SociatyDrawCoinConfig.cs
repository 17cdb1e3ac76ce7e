/*
 * Protobuf contract holding a society's draw-coin amount.
 */
using ProtoBuf;


/// <summary>
/// 社团贡献获取到的招财币
/// </summary>
[ProtoContract]
public class SociatyDrawCoinConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int Coin;
    public SociatyDrawCoinConfig()
        : base()
    {
    }
}
