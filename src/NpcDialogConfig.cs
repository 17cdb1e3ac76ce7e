/*
 * Protobuf contracts for an NPC's dialog lines, each with a speaker name, message and card id.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class NpcDialogConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public List<DialogConfig> DialogList;
    public NpcDialogConfig()
        : base()
    {
        // Starts as an empty list so callers can add lines without a null check.
        DialogList = new List<DialogConfig>();
    }
}
/// <summary>
/// Has no base class yet numbers from 2, leaving field 1 unused.
/// </summary>
[ProtoContract]
public class DialogConfig
{
    [ProtoMember(2)]
    public string Name;
    [ProtoMember(3)]
    public string Message;
    [ProtoMember(4)]
    public string Cardid;
}
