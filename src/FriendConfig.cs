/*
 * Holds a player's friend and invite lists as protobuf-serialized data. FriendConfig keeps them as
 * string ids and FriendBag keeps them as full FriendInfo records. FriendInfo can be turned into a
 * Role for code that works with roles.
 */
using System.Collections.Generic;
using ProtoBuf;

#region 配置
/// <summary>
/// 好友配置
/// </summary>
[ProtoContract]
public class FriendConfig : ConfigBaseItem
{
    /// <summary>
    /// 好友列表
    /// </summary>
    [ProtoMember(2)]
    public List<string> Friends;
    /// <summary>
    /// 邀请列表
    /// </summary>
    [ProtoMember(3)]
    public List<string> Invites;

    public FriendConfig()
    {
        Friends = new List<string>();
        Invites = new List<string>();
    }
}
#endregion

/// <summary>
/// 玩家信息
/// </summary>
[ProtoContract]
public class FriendBag
{
    /// <summary>
    /// 好友列表
    /// </summary>
    [ProtoMember(1)]
    public List<FriendInfo> Friends;
    /// <summary>
    /// 邀请列表
    /// </summary>
    [ProtoMember(2)]
    public List<FriendInfo> Invites;
    public FriendBag()
    {
        Friends = new List<FriendInfo>();
        Invites = new List<FriendInfo>();
    }
}

/// <summary>
/// 人物信息
/// </summary>
[ProtoContract]
public class FriendInfo
{
    [ProtoMember(1)]
    public string Nick;
    [ProtoMember(2)]
    public HeroSimpleConfig HeadHero;
    [ProtoMember(3)]
    public int Level;
    [ProtoMember(4)]
    public string PlayID;
    /// <summary>
    /// Has no ProtoMember attribute, so protobuf-net does not write or read it; it must be set
    /// after deserialization.
    /// </summary>
    public int relation;

    #region 转换
    /// <summary>
    /// Builds a fresh Role with a new RoleInfo and a bag holding only the head hero. HeadHero must
    /// be non-null, because its _id is read both for logging and for HeadCardId.
    /// </summary>
    public static Role FriendInfoToRole(FriendInfo friendInfo)
    {
        Role role = new Role();
        role.Nick=friendInfo.Nick;
        role._id =friendInfo.PlayID;
        role.relation = friendInfo.relation;
       
        role.RoleInfo = new RoleInfo();
        role.RoleInfo.Level = friendInfo.Level;
        Log.Cly(friendInfo.HeadHero._id,string.Empty);
        role.RoleInfo.HeadCardId = friendInfo.HeadHero._id;

        role.Bag = new List<HeroSimpleConfig>();
        role.Bag.Add(friendInfo.HeadHero);
        return role;
    }
    #endregion
}
