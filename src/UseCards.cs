/*
 * Two serialized shapes that pair a major card with material cards and a type: UseCards uses int
 * ids and UseCards1 uses string ids.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

[ProtoContract]
public class UseCards
{
    [ProtoMember(1)]
    public int MajorCard;
    [ProtoMember(2)]
    public List<int> MaterialCards;
    [ProtoMember(3)]
    public int Type;

    public UseCards()
    {
        MaterialCards = new List<int>();
    }
}

[ProtoContract]
public class UseCards1
{
    [ProtoMember(1)]
    public string MajorCard;
    [ProtoMember(2)]
    public List<string> MaterialCards;
    [ProtoMember(3)]
    public int Type;
}
