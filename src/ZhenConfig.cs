/*
 * Configures one battle stage: chapter and stage numbers, enemy waves, rewards, limits and drops.
 * It also yields the heroes the stage fights with.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class ZhenConfig : ConfigBaseItem
{
    /// <summary>
    /// 当前章节
    /// </summary>
    [ProtoMember(2)]
    public int Chapter;
    /// <summary>
    /// 当前阵的场次
    /// </summary>
    [ProtoMember(3)]
    public int Stage;
    /// <summary>
    /// 怪兽数据
    /// </summary>
    [ProtoMember(4)]
    public List<HeroWaveConfig> Waves;
    /// <summary>
    /// TestWaves, MatCardHeardSt and MatCardDrop have no ProtoMember attribute, so protobuf-net
    /// does not serialize them.
    /// </summary>
    public List<TestHeroWaveConfig> TestWaves ;

    /// <summary>
    /// 通关时获得的经验
    /// </summary>
    [ProtoMember(5)]
    public int Exp;
    /// <summary>
    /// 通关时获得的金币
    /// </summary>
    [ProtoMember(6)]
    public int Coin;
    /// <summary>
    /// 消耗的体力
    /// </summary>
    [ProtoMember(7)]
    public int Fatigue;

    [ProtoMember(8)]
    public int Star;
    [ProtoMember(9)]
    public string NPCid;
    [ProtoMember(10)]
    public string Name;
	//敌方阵容的品质ID
    [ProtoMember(11)]
    public int QualityIndex;
    [ProtoMember(12)]
    public string Describest;
    [ProtoMember(13)]
    public string Cyclest;
    [ProtoMember(14)]
    public int Diamond;
    [ProtoMember(15)]
    public int Lilian;
    public string MatCardHeardSt;
    public bool MatCardDrop;

    /// <summary>
    /// 每日几次
    /// </summary>
    [ProtoMember(16)]
    public int LastTime;

    /// <summary>
    /// 获得的掉落
    /// </summary>
    [ProtoMember(17)]
    public DropConfig Drop;


    [ProtoMember(18)]
    public int LastNum;
    [ProtoMember(19)]
    public int AllNum;
    [ProtoMember(20)]
    public int LevelLimit;

    /// <summary>
    /// 战斗胜利后掉落的道具字符串
    /// </summary>
    [ProtoMember(21)]
    public DropConfig AllDropStr;
    [ProtoMember(22)]
    public ZhenType ZhenType;
    [ProtoMember(23)]
    public int ZhenTimeSpan;

	//详细掉落信息
	[ProtoMember(24)]
	public Dictionary<int,string> MoreInfos;
	
	/// <summary>
    /// 获取当前阵作战用的兵种
    /// </summary>
    /// <returns></returns>
    public List<HeroConfig> GetListHero()
    {
        List<HeroConfig> listhero = new List<HeroConfig>();
        // Only the last wave is used, so Waves must be non-null and non-empty; earlier waves are
        // ignored.
        HeroWaveConfig wave = Waves[Waves.Count - 1];
        // Heroes come in dictionary enumeration order, and the list holds the wave's own objects,
        // so setting ShowValue here also changes the stored configuration. A base config must
        // exist under each hero's name.
        foreach (HeroConfig hero in wave.Heros.Values)
        {
			//防止主灵作战时不显示能够解锁等级，取基础配置中的数值设置
			hero.ShowValue=UIDataManager.Instance.GetHeroBaseConfigByName(hero.Name).ShowValue;

            listhero.Add(hero);
        }
        return listhero;
    }
}

/// <summary>
/// 掉落配置
/// </summary>
[ProtoContract]
public class DropConfig : ConfigBaseItem
{
    [ProtoMember(2)]
    public string DropStForShow;
}
