/*
 * Protobuf contract for a config item that holds a list of card entries.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class CardCollectionConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public List<CardItemConfig> Cards;
    public CardCollectionConfig()
        : base()
    {
    }
}
