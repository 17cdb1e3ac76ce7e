/*
 * A serialized price with amount, unit type and hero name.
 */
using ProtoBuf;

[ProtoContract]
public class PriceConfig
{
    [ProtoMember(1)]
    public int Price;
    [ProtoMember(2)]
    public UnitType Unit;
    [ProtoMember(3)]
    public string HeroName;
}
