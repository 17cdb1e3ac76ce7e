/*
 * Describes one hero card as protobuf-serialized configuration and derives combat figures from it.
 * Almost every calculation reads lvData at CurrQualityIndex, so lvData must hold an entry for the
 * current quality index. Attack and HP scale by a growth factor from UIDataManager when
 * ZhuLingLevel is nonzero. HeroFightNum folds attack, HP, crit, defense and kill skill level into
 * one number, and the skill getters look up tables by the Quality stored in that lvData entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

using UnityEngine;

[ProtoContract]
public class HeroConfig : ConfigBaseItem
{
    /// <summary>
    /// 兵种名
    /// </summary>
    [ProtoMember(2)]
    public string Name;

	//当前品质
	public int currqualityIndex;

    /// <summary>
    /// This property is serialized instead of the backing field. A negative stored value reads as
    /// 0, so lvData lookups never use a negative index, while the field keeps the raw value.
    /// </summary>
    [ProtoMember(3)]
    public int CurrQualityIndex
    {
        get
        { 
            return currqualityIndex < 0 ? 0 : currqualityIndex;
        }
        set
        {
            currqualityIndex = value;
        }
    }
    [ProtoMember(4)]
    public int Sex;
    [ProtoMember(5)]
    public int Character;
	//等级
    [ProtoMember(6)]
    public int Level;
    [ProtoMember(7)]
    public int Exp;
    //兵种类型
    [ProtoMember(8)]
    public int Type;
    [ProtoMember(9)]
    public int Mode;
    [ProtoMember(10)]
    public double ATKS;
    [ProtoMember(11)]
    public float Critical;
    [ProtoMember(12)]
    public int CriticalAdd;
    /// <summary>
    /// 闪避
    /// </summary>
    [ProtoMember(13)]
    public float Dodge;
    /// <summary>
    /// 减伤
    /// </summary>
    [ProtoMember(14)]
    public int DF;

    [ProtoMember(15)]
    public SkillKillConfig SkillKill;
    [ProtoMember(16)]
    public SkillConfig SkillCaptain;
    [ProtoMember(17)]
    public SkillConfig SkillVice;
    [ProtoMember(18)]
    public int Country;
    [ProtoMember(19)]
    public int AssistSkill;
    [ProtoMember(20)]
    public string CardId;
    [ProtoMember(21)]
    public int ExpLvMax;
    [ProtoMember(22)]
    public  List<HeroLevelData> lvData;
    [ProtoMember(23)]
    public int Worth;
    [ProtoMember(24)]
    public int SkillLevel;
    [ProtoMember(25)]
    public int SkillCurrExp;
    [ProtoMember(26)]
    public bool Locked;
    [ProtoMember(27)]
    public int Defense;
    /// <summary>
    /// 类型
    /// </summary>
    [ProtoMember(28)]
    public HeroType HeroType;
    /// <summary>
    /// 技能暴击
    /// </summary>
    [ProtoMember(29)]
    public int SkillCritical;
    /// <summary>
    /// 基础经验
    /// </summary>
    [ProtoMember(30)]
    public float BaseExp;

    /// <summary>
    /// 描述
    /// </summary>
    [ProtoMember(31)]
    public string ShowTips;

	[ProtoMember(32)]
	public int IsShow{
		get;
		set;
	}

	/// <summary>
	/// 台词
	/// </summary>
	[ProtoMember(33)]
	public string HeroQuotations;

	//主灵等级
	[ProtoMember(34)]
	public int ZhuLingLevel{
		get;
		set;
	}
	
	//主灵品质显示
	[ProtoMember(35)]
	public int ZhuLingShow{
		get;
		set;
	}

	//战力
	[ProtoMember(36)]
	public int ShowValue{
		get;
		set;
	}

    /// <summary>
    /// This field and the ones below have no ProtoMember attribute, so protobuf-net skips them.
    /// </summary>
    public string tips=string.Empty;
    public bool isUsed;
    /// <summary>
    /// 是否选中
    /// </summary>
    public bool isSelected;
    public int defaultTextType;

    public HeroCardSortType sortType;

    /// <summary>
    /// Creates the three skill objects and lvData up front, so member access on them works on a
    /// newly constructed hero.
    /// </summary>
    public HeroConfig()
    {
        SkillCaptain = new SkillConfig();
        SkillKill = new SkillKillConfig();
        SkillVice = new SkillConfig();
        lvData = new List<HeroLevelData>();
    }

    public HeroSimpleConfig GetHeroSimpleConfig()
    {
		// CurrQuality is the Quality stored in the current lvData entry, not CurrQualityIndex
		// itself.
		HeroSimpleConfig simpleConfig = new HeroSimpleConfig()
        {
            _id = this._id,
            Name = this.Name,
			CurrQuality = lvData[CurrQualityIndex].Quality,
            Level = this.Level,
            Exp = this.Exp,
            SkillKillLevel = this.SkillKill.Level,
            Locked = this.Locked,
            Type = this.Type,
            BaseExp = this.BaseExp,
            CardId = this.CardId,
			ZhuLingLevel = this.ZhuLingLevel
        };
        return simpleConfig;
    }

    /// <summary>
    /// MemberwiseClone is shallow: the clone shares lvData and the skill objects with this hero, so
    /// changing one of them affects both.
    /// </summary>
    public object Clone()
    {
        return MemberwiseClone();
    }

    /// <summary>
    /// 获取当前等级兵种攻击力
    /// </summary>
    /// <returns></returns>
    public int GetAtkData()
    {
		// Example: ATK 100, ATKDelta 5, Level 10 and ZhuLingLevel 0 give 100 + 10 * 5 * 1 = 150.
		// The growth factor scales only the per-level part, and the result is truncated to int.
		double times2 = 1f;
		
		if (ZhuLingLevel!=0) {
			times2 = (double)UIDataManager.Instance.GetZhuLingUpgradeConfig(ZhuLingLevel,ParametersType.GrowthAttack).Parameters;
		}
		
		return (int)(lvData[CurrQualityIndex].ATK + Level * lvData[CurrQualityIndex].ATKDelta * times2);
    }

    /// <summary>
    /// 获取当前等级兵种生命值
    /// </summary>
    /// <returns></returns>
    public double GetHpData()
    {
		double times2 = 1f;
		
		if (ZhuLingLevel!=0) {
			times2 = (double)UIDataManager.Instance.GetZhuLingUpgradeConfig(ZhuLingLevel,ParametersType.GrowthLife).Parameters;
		}
		
		// The value is truncated to int before it is returned as double, so HP has no fractional
		// part.
		return (int)(lvData[CurrQualityIndex].Hp_Max + Level * lvData[CurrQualityIndex].Hp_MaxDelta * times2);
    }
    /// <summary>
    /// 战力
    /// </summary>
    public double HeroFightNum()
    {
        float d1 = Mathf.Max((float)ATKS, 0.5f);
        double d2 = GetHpData();
        int d3=GetAtkData();
        int d4 = SkillKill.Level + 1;
        // Example: attack 100, Critical 20, CriticalAdd 150 and ATKS 1 give d6 = 80 + 30 = 110. HP
        // 1000, Defense 20, Dodge 0 and DF 0 give d7 = 1250. Kill skill level 0 gives d8 = 1.01,
        // so d9 = 138875 and the result is 372.
        float d6 = (d3 * (1 - Critical * 0.01f) + d3 * Critical * 0.01f * CriticalAdd * 0.01f) / d1;
        double d7 = (d2 / (1 - Defense * 0.01f)) / (1 - Dodge * 0.01f) + DF * 10;
        float d8 = 1 + d4 * 0.01f;
        double d9 = d6 * d7 * d8;
        float d10 = Mathf.Pow((float)d9, 0.5f);
        return (int)(d10);
    }

    #region 兵种技能相关
    public List<int> GetSkillCaptionData()
    {
        // Falls back to three zeros when no level data exists. Otherwise it returns the config's
        // own Values list for the current quality, so a caller that modifies it changes the shared
        // configuration.
        if (SkillCaptain.LevelData == null || SkillCaptain.LevelData.Count == 0)
            return new List<int>() { 0, 0, 0 };
        return SkillCaptain.LevelData[lvData[CurrQualityIndex].Quality].Values;
    }

    /// <summary>
    /// 获取杀入技能数据
    /// </summary>
    /// <returns></returns>
    public List<int> GetEnemySkillKillData()
    {
        if (SkillKill.LevelData == null || SkillKill.LevelData.Count == 0)
            return new List<int>() { 0, 0, 0 };
        // Ignores quality and level: it takes the first entry the dictionary enumerates and
        // returns its base Values.
        return SkillKill.LevelData.Values.ToList()[0].Values;
    }

    /// <summary>
    /// 获取当前杀入技能数据
    /// </summary>
    /// <returns></returns>
    public List<int> GetSkillKillData()
    {
        // Needs both base data and per-level increments; if either table is missing or empty, the
        // result is three zeros.
        if (SkillKill.LevelData == null || SkillKill.LevelData.Count == 0 || SkillKill.AddDelt == null || SkillKill.AddDelt.Count == 0)
            return new List<int>() { 0, 0, 0 };

        List<int> results = new List<int>();
        for (int i = 0; i < SkillKill.LevelData[lvData[CurrQualityIndex].Quality].Values.Count; i++)
        {
            // Indexes 0 and 1 grow by a hundredth of the increment per level, later ones by the
            // full increment. For example, base 500, delta 200 and Level 3 give 506, while base 10
            // and delta 2 at index 2 give 16. AddDelt must cover every index.
            float d = i >= 2 ? 1.0f : 0.01f;
			float v = (float)(SkillKill.LevelData[lvData[CurrQualityIndex].Quality].Values[i] + SkillKill.Level * SkillKill.AddDelt[lvData[CurrQualityIndex].Quality][i] * d);
			
            results.Add((int)v);
        }

        return results;
    }

    /// <summary>
    /// 获取当前副技能数据
    /// </summary>
    /// <returns></returns>
    public List<int> GetSkillViceData()
    {
        if (SkillVice.LevelData == null || SkillVice.LevelData.Count == 0)
            return new List<int>() { 0, 0, 0 };

        Log.Cly(Name,string.Empty);
        Log.Cly(lvData[CurrQualityIndex].Quality,string.Empty);

        return SkillVice.LevelData[lvData[CurrQualityIndex].Quality].Values;
    }
    #endregion

    /// <summary>
    /// 获取卡牌当限卡牌献祭时提供的经验值
    /// </summary>
    /// <returns></returns>
    public int GetMaterialCardScar()
    {
        // Sacrifice experience is BaseExp truncated to int plus what UIDataManager returns for
        // this level and quality.
        int quality = lvData[CurrQualityIndex].Quality;
        int exp = (int)BaseExp + UIDataManager.Instance.GetSacrificeExp(Level, quality);
        return exp;
    }
}
