/*
 * Protobuf contract that holds the health and attack increments for hero upgrades.
 */
using ProtoBuf;

[ProtoContract]
public class HeroUpGradeConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public int HpDelt;
    [ProtoMember(3)]
    public int AtkDelt;
    public HeroUpGradeConfig()
        : base()
    { }
}
