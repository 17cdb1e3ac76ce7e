/*
 * Protobuf contract that holds three hero strings keyed by point value: 5, 4 and 3.
 */
using ProtoBuf;

[ProtoContract]
public class ShowCardConfig : ConfigBaseItem
{
    public ShowCardConfig()
        : base()
    {

    }
    [ProtoMember(2)]
    public string Point5Hero { get; set; }
    [ProtoMember(3)]
    public string Point4Hero { get; set; }
    [ProtoMember(4)]
    public string Point3Hero { get; set; }
}
