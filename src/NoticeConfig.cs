/*
 * Protobuf contract for a notice or mail entry. It carries title, content, type, read and delete
 * flags, an ownership type and, for mail sent to many roles, their role ids.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 通知
/// </summary>
[ProtoContract]
public class NoticeConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string Title { get; set; }
    [ProtoMember(3)]
    public string Content { get; set; }
    [ProtoMember(4)]
    public string Name { get; set; }
    [ProtoMember(5)]
    public string GitSt { get; set; }
    [ProtoMember(6)]
    public int Type { get; set; }
    [ProtoMember(7)]
    public string ShowDay { get; set; }

    /// <summary>
    /// Not a ProtoMember, so it is not serialized and stays 0 after deserialization until code sets
    /// it.
    /// </summary>
    public int LastDay { get; set; } //已经过去的天数

    [ProtoMember(8)]
    public bool IsRead { get; set; }
    /// <summary>
    /// 是否为好友(4) {0||1||2||3}否社团邮件（1）是社团邮件 （2）管理员 （3）会长
    /// </summary>
    [ProtoMember(9)]
    public int IsOwnType { get; set; }
    /// <summary>
    /// 光棍列表
    /// </summary>
    [ProtoMember(10)]
    public int IsNum { get; set; }
    /// <summary>
    /// 这个邮件是个群发邮件如果是群发的话那么需要列表了，群发的roleid
    /// </summary>
    [ProtoMember(11)]
    public List<string> roleid;

    [ProtoMember(12)]
    public bool IsDel { get; set; }
}
