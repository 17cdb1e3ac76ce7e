/*
 * Protobuf record of an arena opponent, with role ids, win count, revenge value, nickname, start
 * time and score. It has no base class, so its field numbers start at 1.
 */
using ProtoBuf;
using System;
using System.Xml.Serialization;

[ProtoContract]
public class JjcSaveConfig
{
    [ProtoMember(1)]
    public string mRoleID; //复仇玩家的roleid
    [ProtoMember(2)]
    public string thisRoleID;
    [ProtoMember(3)]
    public int winNum;
    [ProtoMember(4)]
    public int Revenge;
    [ProtoMember(5)]
    public string Nick;
    /// <summary>
    /// A DateTime member, serialized by protobuf-net along with the other fields.
    /// </summary>
    [ProtoMember(6)]
    public DateTime BeginTime;
    [ProtoMember(7)]
    public int jjcScore;   //此对手的jjc积分

    public JjcSaveConfig()
    { }
}
