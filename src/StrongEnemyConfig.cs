/*
 * Protobuf contracts for a strong enemy: base stats, skill, timing, finder and drop data. Health
 * and Attack return their stored base plus a per-level increase. DropForEnemyConfig holds one
 * drop's display string.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class StrongEnemyConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string CardID;
    [ProtoMember(3)]
    public string Name;
    [ProtoMember(4)]
    public int Quality;
    [ProtoMember(5)]
    public int Character;
    [ProtoMember(6)]
    public int Level;
    private int _health;
    [ProtoMember(7)]
    public int Health {
        get {
            // Base plus (Level - 1) steps, so level 1 returns the base; with _health 1000, Level 3
            // and HealthNum 200 the result is 1400.
            return _health + (Level - 1) * HealthNum;
        }
        set { _health = value; }
    }
    [ProtoMember(8)]
    public int HealthNum;

    private int _attack;
    [ProtoMember(9)]
    public int Attack {
        // Scales like Health: _attack 50, Level 4 and AttackNum 10 give 80.
        get { return _attack + (Level - 1) * AttackNum; }
        set { _attack = value; }
    }
    [ProtoMember(10)]
    public int AttackNum;
    [ProtoMember(11)]
    public int Defense;
    [ProtoMember(12)]
    public double AttackSpeed;
    [ProtoMember(13)]
    public int CriticalChance;
    [ProtoMember(14)]
    public int CriticalHurt;
    [ProtoMember(15)]
    public int HideValue;
    [ProtoMember(16)]
    public string SkillName;
    [ProtoMember(17)]
    public int Probality;
    [ProtoMember(18)]
    public int Cycle;
    /// <summary>
    /// //死亡时间
    /// </summary>
    [ProtoMember(19)]
    public long DeadTime;
    /// <summary>
    /// //剩余的血量
    /// </summary>
    [ProtoMember(20)]
    public int CurrHealth;
    [ProtoMember(21)]
    public SkillKillConfig SkillKill;
    [ProtoMember(22)]
    public string FinderName;
    [ProtoMember(23)]
    public int FoundCount;
    [ProtoMember(24)]
    public long BirthTime;
    /// <summary>
    /// 发现者的的角色id
    /// </summary>
    [ProtoMember(25)]
    public string FinderId;
    [ProtoMember(26)]
    public int Coin;
    [ProtoMember(27)]
    public int Exp;
    [ProtoMember(28)]
    public List<DropForEnemyConfig> Drop;

    /// <summary>
    /// 是否为剧情关卡中的boss
    /// </summary>
    [ProtoMember(29)]
    public bool IsPlot;
    public StrongEnemyConfig()
        : base()
    { }



    /// <summary>
    /// Not a ProtoMember, so it is not serialized and stays null after deserialization unless code
    /// sets it.
    /// </summary>
    public HeroConfig Hero;
}
[ProtoContract]
public class DropForEnemyConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string DropStForShow;
}
