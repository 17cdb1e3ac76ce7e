/*
 * Applies a team's unlocked talents to its heroes when Setup is given a list of TalentConfig.
 * Setup takes the TeamManager on the same GameObject and routes each talent with a negative SP, by
 * its list position (0 to 3), to an OpenTalentN method. That method applies the talent's base
 * effect and then, for each sub-talent, picks the value of the highest unlocked level and passes
 * it to a dispatcher that selects the effect by sub-talent index. Some effects change hero stats
 * at once through SkillTool; others store their value in a field and subscribe a handler to
 * DataManager or TeamManager events, or start a coroutine, so they recur during play. Every effect
 * walks MyTeamManager.MyHeros, so that list must already be filled when Setup runs.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Needs a TeamManager on the same GameObject, because Setup fetches it with GetComponent; the
/// GameObject's tag also decides whether the first two 技高一筹 sub-effects apply.
/// </summary>
public class TalentSkillManager: MonoBehaviour {

	/// <summary>
	/// Overwritten in Setup with the TeamManager found on this GameObject, so a value assigned in
	/// the Inspector does not survive a non-empty Setup call.
	/// </summary>
	public TeamManager MyTeamManager;
	public SkillItem SkillItem;

	/// <summary>
	/// These fields hold sub-talent values so that event handlers and the regeneration coroutine
	/// read them when they fire rather than at setup; a sub-talent that is never applied leaves its
	/// field at 0.
	/// </summary>
	public int _tiaoXi;  
	public int _xiNa;    
	public int _chongsheng;    

	public int _shiXue;  
	public int _chouHen; 
	public int _kuangLuan;   
	public int _fuChou;  

	/// <summary>
	/// Holds the 纯熟 value, which Ef_ChunShu reads.
	/// </summary>
	public int _chouShu; 
	public int _liLian;  
	public int _jingZhan;    
	public int _shenJi;  
	public int _niePan;

	/// <summary>
	/// Receives the 技高一筹 talent's own Values[0] in Talent3.
	/// </summary>
	public int JiGaoYiChou;
	public System.Action<HeroManager,DataManager,RoleData,List<GameObject>> TalentSkillAction;
	
	/// <summary>
	/// Sample configuration whose list order must match the indices in OpenTalent: 领袖魅力, 生生不息,
	/// 勇者无惧, 技高一筹. Each talent has SP -10, so Setup opens all four, and each has four sub-talents
	/// of five levels.
	/// </summary>
	List<TalentConfig> TestData()
	{
		// A talent's own Values[0] feeds its base effect. Here 生生不息 passes 20 to Talent1 and 勇者无惧
		// passes 200 to Talent2, while 领袖魅力's 0 is never read because OpenTalent0 calls Talent0
		// without it.
		return new List<TalentConfig>()
		{
			//领袖魅力
			new TalentConfig()
			{
				//天赋
				Name="领袖魅力",SP=-10,Values=new List<int>(){0},
				//天赋属性
				SubTalents=new List<SubTalentConfig>()
				{
					//勇武
					new SubTalentConfig()
					{
						// Level SPs -1,-1,1,1,1: the last level is locked and the first is open,
						// so the scan stops at index 2 and applies level 1's value, 40, through
						// YongWu.
						Name="勇武",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){40}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					//精准
					new SubTalentConfig()
					{
						Name="精准",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){45}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){65}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					//猛力
					new SubTalentConfig()
					{
						Name="猛力",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){45}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){65}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					//统驾
					new SubTalentConfig()
					{
						Name="统驾",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){45}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){65}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					
				}
			},
			new TalentConfig()
			{
				//天赋
				Name="生生不息",SP=-10,Values=new List<int>(){20},
				//天赋属性
				SubTalents=new List<SubTalentConfig>()
				{
					//调息
					new SubTalentConfig()
					{
						// All five levels have SP -1, so the last level counts as reached and
						// TiaoXi receives 53.
						Name="调息",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){53}}
						}
					},
					//吸纳
					new SubTalentConfig()
					{
						Name="吸纳",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){53}}
						}
					},
					//重生
					new SubTalentConfig()
					{
						Name="重生",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){53}}
						}
					},
					//涅槃
					new SubTalentConfig()
					{
						Name="涅槃",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					
				}
			},
			new TalentConfig()
			{
				//天赋
				Name="勇者无惧",SP=-10,Values=new List<int>(){200},
				//天赋属性
				SubTalents=new List<SubTalentConfig>()
				{
					//嗜血
					new SubTalentConfig()
					{
						// Fully unlocked, so ShiXue receives 20, unless the game mode is INFINITI.
						Name="嗜血",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					//仇恨
					new SubTalentConfig()
					{
						Name="仇恨",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					//狂乱
					new SubTalentConfig()
					{
						Name="狂乱",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					//复仇
					new SubTalentConfig()
					{
						Name="复仇",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
				}
			},
			new TalentConfig()
			{
				//天赋
				Name="技高一筹",SP=-10,Values=new List<int>(){0},
				//天赋属性
				SubTalents=new List<SubTalentConfig>()
				{
					//纯熟
					new SubTalentConfig()
					{
						// Locked only at the last level, so level 3's value of 3 goes to ChunShu,
						// but not on a GameObject tagged "Enemy".
						Name="纯熟",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){2}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){3}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					//历练
					new SubTalentConfig()
					{
						Name="历练",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					//精湛
					new SubTalentConfig()
					{
						Name="精湛",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
					//神技
					new SubTalentConfig()
					{
						Name="神技",
						Effects=new List<SubTalentEffect>()
						{
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}},
							new SubTalentEffect(){SP=-1,Desc="统帅血量增加20%",Values=new List<int>(){20}}
						}
					},
		
				}
			}
		
		
		
		
		};
	}
	
	
	
	/// <summary>
	/// Returns before touching MyTeamManager when the list is null or empty. A talent's position in
	/// the list, not its Name, selects its effect, so reordering the list changes which effects are
	/// applied.
	/// </summary>
	public void Setup(List<TalentConfig> talents)
	{
		//读取配置技能
		if(talents==null||talents.Count==0)
			return;
		
		// Must happen before any OpenTalent call, since every effect method dereferences
		// MyTeamManager.
		MyTeamManager = gameObject.GetComponent<TeamManager>();
		
		for(int i=0;i<talents.Count;i++)
		{
			// A negative SP marks a talent as unlocked; talents with SP of zero or more are
			// skipped entirely.
			if(talents[i].SP < 0)
			{
				OpenTalent(i,talents[i]);
			}
		}//for
	}//Setup
	
	void OpenTalent(int i,TalentConfig config)
	{
		// Indices above 3 match no case and are ignored. The log line appends this GameObject's
		// tag, so it shows which side opened the talent.
		switch(i)
		{
		case 0 : 
			Debug.Log("[dalnotor:g]开启 领袖魅力"+tag);
			OpenTalent0(config);
			break;
		case 1 : 
			Debug.Log("[dalnotor:g]开启 生生不息"+tag);
			OpenTalent1(config);
			break;
		case 2 : 
			Debug.Log("[dalnotor:g]开启 勇者无惧"+tag);
			OpenTalent2(config);
			break;
		case 3 : 
			Debug.Log("[dalnotor:g]开启 技高一筹"+tag);
			OpenTalent3(config);
			break;
		}
	}
	//开启天赋1
	void OpenTalent0(TalentConfig config)
	{
		//元素免疫
		Talent0();
		// Sub-talents are matched to effects by position j, and every Effects list and each
		// level's Values must be non-empty, or the indexing below throws.
		for(int j=0;j<config.SubTalents.Count;j++)
		{
			//如果慢慢成长的话
			if(config.SubTalents[j].Effects[config.SubTalents[j].Effects.Count-1].SP < 0)
			{
				// A negative SP on the last level means every level is unlocked, so the top
				// level's value is applied.
				Talent0(j,config.SubTalents[j].Effects[config.SubTalents[j].Effects.Count-1].Values[0]);
			}
			else
			{
				//一开始就有的
				if(config.SubTalents[j].Effects[0].SP > 0)
				{
					break;
				}
				
				//有成长值
				for(int k=1;k<config.SubTalents[j].Effects.Count;k++)
				{
					// Levels are open while SP is negative, so the level before the first positive
					// SP is the highest one reached. If the last SP is 0 and no level is positive,
					// nothing is applied for this sub-talent.
					if(config.SubTalents[j].Effects[k].SP > 0)
					{
						Talent0(j,config.SubTalents[j].Effects[k-1].Values[0]);
						break;
					}
				}//for
			}//if else
		}
	}
	//开启天赋2
	void OpenTalent1(TalentConfig config)
	{
		// The base effect needs config.Values to hold at least one element.
		Talent1(config.Values[0]);
		for(int j=0;j<config.SubTalents.Count;j++)
		{
			//是否慢慢成长
			if(config.SubTalents[j].Effects[config.SubTalents[j].Effects.Count-1].SP < 0)
			{
				Talent1(j,config.SubTalents[j].Effects[config.SubTalents[j].Effects.Count-1].Values[0]);
			}
			else
			{
				//一开始就有的
				if(config.SubTalents[j].Effects[0].SP > 0)
				{
					break;
				}
				//有成长值
				for(int k=1;k<config.SubTalents[j].Effects.Count;k++)
				{
					if(config.SubTalents[j].Effects[k].SP > 0)
					{
						Talent1(j,config.SubTalents[j].Effects[k-1].Values[0]);
						break;
					}
				}//for
			}//if else
		}
	}
	//开启天赋3
	void OpenTalent2(TalentConfig config)
	{
		// The talent's base value goes to Talent2 before any sub-talent effect is applied.
		Talent2(config.Values[0]);
		for(int j=0;j<config.SubTalents.Count;j++)
		{
			//是否慢慢成长
			if(config.SubTalents[j].Effects[config.SubTalents[j].Effects.Count-1].SP < 0)
			{
				Talent2(j,config.SubTalents[j].Effects[config.SubTalents[j].Effects.Count-1].Values[0]);
			}
			else
			{
				//一开始就有的
				if(config.SubTalents[j].Effects[0].SP > 0)
				{
					break;
				}
				//有成长值
				for(int k=1;k<config.SubTalents[j].Effects.Count;k++)
				{
					if(config.SubTalents[j].Effects[k].SP > 0)
					{
						Talent2(j,config.SubTalents[j].Effects[k-1].Values[0]);
						break;
					}
				}//for
			}//if else
		}
	}
	//开启天赋4
	void OpenTalent3(TalentConfig config)
	{
		// The talent's base value is stored in JiGaoYiChou before sub-talents are applied.
		Talent3(config.Values[0]);
		for(int j=0;j<config.SubTalents.Count;j++)
		{
			//是否慢慢成长
			if(config.SubTalents[j].Effects[config.SubTalents[j].Effects.Count-1].SP < 0)
			{
				Talent3(j,config.SubTalents[j].Effects[config.SubTalents[j].Effects.Count-1].Values[0]);
			}
			else
			{
				//一开始就有的
				if(config.SubTalents[j].Effects[0].SP > 0)
				{
					break;
				}
				
				//有成长值
				for(int k=1;k<config.SubTalents[j].Effects.Count;k++)
				{
					if(config.SubTalents[j].Effects[k].SP > 0)
					{
						Talent3(j,config.SubTalents[j].Effects[k-1].Values[0]);
						break;
					}
				}//for
			}//if else
		}
	}
	
	//统帅免疫全部属性效果
	void Talent0(int val=0)
	{
		Debug.Log("[dalnotor:g]领袖魅力:统帅免疫冰、雷、火、毒效果");
		for(int i=0;i<MyTeamManager.MyHeros.Count;i++)
		{
			// Reads RoleData through GetComponent, whereas the other effects use the hero's
			// RoleData property.
			RoleData data = MyTeamManager.MyHeros[i].GetComponent<RoleData>();
			// Only heroes whose RoleData.Type is 1 lose the four status flags; the others keep
			// them.
			if(data.Type == 1)
			{
				data.CanFired = false;
				data.CanFrozen = false;
				data.CanPoisoned = false;
				data.CanThundered = false;
			}
		}
	}
	//伤害减免
	void Talent1(int val=0)
	{
		for(int i=0;i<MyTeamManager.MyHeros.Count;i++)
		{
			// Passes the same value to both the physical and the skill reduction calls. For
			// example, 生生不息's 20 goes to each call for every hero.
			SkillTool.SubPhyDamagePoint(MyTeamManager.MyHeros[i],val);
			SkillTool.SubSkillDamagePoint(MyTeamManager.MyHeros[i],val);
		}
		
	}
	//普通攻击暴击增加
	void Talent2(int val=0)
	{
		for(int i=0;i<MyTeamManager.MyHeros.Count;i++)
		{
			// Applies the 勇者无惧 base value, 200 in the sample data, to every hero through
			// CriticalAdd_Change.
			SkillTool.CriticalAdd_Change(MyTeamManager.MyHeros[i],val);
		}
	}
	//技能暴击增加
	void Talent3(int val=0)
	{
		JiGaoYiChou = val;
		for(int i=0;i<MyTeamManager.MyHeros.Count;i++)
		{
			RoleData data = MyTeamManager.MyHeros[i].RoleData;
			// Every hero is flagged, whatever its Type.
			data.TalentSkill = true;
		}
	}
	
	/// <summary>
	/// Sub-talent index 0 to 3 selects the effect, in the same order as the sub-talents are listed
	/// in the config; any other index does nothing.
	/// </summary>
	void Talent0(int i,int val)
	{
		switch(i)
		{
		case 0: YongWu(val); break;
		case 1: JingZhun(val);break;
		case 2: MengLi(val);break;
		case 3: TongJia(val);break;
		}
	}
	void Talent1(int i,int val)
	{
		switch(i)
		{
		case 0: TiaoXi(val);break;
		case 1: XiNa(val);break;
		case 2: ChongSheng(val);break;
		case 3: NiePan(val);break;
		}
	}
	void Talent2(int i,int val)
	{
		switch(i)
		{
		case 0: ShiXue(val);break;
		case 1: ChouHen(val);break;
		case 2: KuangLuan(val);break;
		case 3: FuChou(val);break;
		}
	}
	
	void Talent3(int i,int val)
	{
		switch(i)
		{
		// Returns early for a GameObject tagged "Enemy", so 纯熟 and 历练 apply only to the other
		// side, while cases 2 and 3 apply to both.
		case 0: if(tag=="Enemy") return ; ChunShu(val);break;
		case 1: if(tag=="Enemy") return ; LiLian(val);break;
		case 2: JingZhan(val);break;
		case 3: ShenJi(val);break;
		}
	}
	
	//勇武：增加英雄5%的HP
	void YongWu(int val)
	{
		foreach(var item in MyTeamManager.MyHeros)
		{
			RoleData roleDate = item.RoleData;
			// Only Type 1 heroes gain max HP here; TongJia applies its bonus to the opposite set.
			if(roleDate.Type == 1)
			{
				SkillTool.HpMax_Change(item,val);
			}
		}
	}
	//精准：英雄增加1%暴击率
	void JingZhun(int val)
	{
		foreach(var item in MyTeamManager.MyHeros)
		{
			RoleData roleDate = item.RoleData;
			if(roleDate.Type == 1)
			{
				//英雄增加1%暴击率
				SkillTool.Critical_Change(item,val);
			}
		}
	}
	//猛力：英雄2%的ATK
	void MengLi(int val)
	{
		foreach(var item in MyTeamManager.MyHeros)
		{
			RoleData roleDate = item.RoleData;
			if(roleDate.Type == 1)
			{
				SkillTool.ATK_ChangePoint(item,val);
			}
		}
	}
	//统驾：士兵2%的ATK
	void TongJia(int val)
	{
		foreach(var item in MyTeamManager.MyHeros)
		{
			RoleData roleDate = item.RoleData;
			// Type 1 heroes are skipped, so the ATK points go to every other member of MyHeros.
			if(roleDate.Type == 1)
			{
				continue;
			}
			//士兵2%的ATK
			SkillTool.ATK_ChangePoint(item,val);
		}
	}

	//调息:胜利恢复x%的HP
	void TiaoXi(int val)
	{
		_tiaoXi = val;
		// Adds to the shared DataSource value instead of replacing it, so each further call stacks
		// another val on top.
		DataSource.HpRecover_WinStep += val;
	}
	//吸纳：每消灭一个士兵则增加自身X点HP
	void XiNa(int val)
	{
		_xiNa = val;
		for(int i=0;i<MyTeamManager.MyHeros.Count;i++)
		{
			// Each hero's DataManager gets its own subscription. Running Setup again adds a second
			// one, and then each kill triggers the heal twice.
			MyTeamManager.MyHeros[i].DataManager.CheckKillTargetNormal+=Ef_XiNa;
		}
	}
	void Ef_XiNa(HeroManager owner,DataManager dataManager,RoleData roleData,List<HeroManager> targetList)
	{
		
		// The event arguments are ignored: a kill by any one hero heals the whole team by _xiNa.
		// Walking the list from the end keeps the loop valid if a call removes the current hero.
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			SkillTool.HpRecoverHpMAXPoint(MyTeamManager.MyHeros[i],_xiNa,false);
		}

	}
	//重生：每隔x秒，自身恢复X点HP
	void ChongSheng(int val)
	{
		_chongsheng = val;
		// Passes the live MyHeros list, so heroes added or removed later are seen by the coroutine
		// on its next pass.
		StartCoroutine(SChongSheng(MyTeamManager.MyHeros));
	}
	IEnumerator SChongSheng(List<HeroManager> targets)
	{
		while(true)
		{
			// The loop has no exit, so it ticks every 3 seconds until Unity stops the coroutine,
			// for example when this GameObject is destroyed or deactivated.
			yield return new WaitForSeconds(3);
			
			// While the game is won or over, or DataSource.AnimationTimeNor is false, the tick is
			// skipped and the loop waits another 3 seconds.
			if(MyTeamManager.GameManager.GameWin||
			   MyTeamManager.GameManager.GameOver||
			   !DataSource.AnimationTimeNor)
			   continue;
			
			for(int i=targets.Count-1;i>=0;i--)
			{
				// Heroes missing less than 20 HP are skipped. With HpMax 500, Hp 485 is 15 short
				// and gets nothing, while Hp 470 is 30 short and is healed by _chongsheng.
				if(targets[i].RoleData.HpMax-targets[i].RoleData.Hp<20)
					continue;
				
				SkillTool.HpRecoverHpMAXPoint(targets[i],_chongsheng,false);
				BuffSystem.AddBuff_EffectHp(targets[i],0);
			}
		}
		
	}
	//涅槃：每次（胜利时）增加自身X点ATK和HP
	void NiePan(int val)
	{
		_niePan = val;
		// Sets the flag on the TeamManager and subscribes the handler. The handler runs whenever
		// TeamManager invokes TalentNiePanAction, and each call adds another subscription.
		MyTeamManager.NiePan = true;
		MyTeamManager.TalentNiePanAction+=Ef_NiePan;
	}
	void Ef_NiePan()
	{
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			// Both ATK and max HP rise by the same _niePan value for every hero.
			SkillTool.ATK_ChangePoint(MyTeamManager.MyHeros[i],_niePan);
			SkillTool.HpMax_Change(MyTeamManager.MyHeros[i],_niePan);
		}
	}
	//嗜血：每消灭一个士兵则自身ATK点
	void ShiXue(int val)
	{
		// In INFINITI mode the method returns before storing the value or subscribing, so _shiXue
		// stays at its previous value and kills give no ATK.
		if(GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
		{
			return;
		}
		_shiXue = val;
		for(int i=0;i<MyTeamManager.MyHeros.Count;i++)
		{
			MyTeamManager.MyHeros[i].DataManager.CheckKillTargetNormal+=Ef_ShiXue;
		}
	}
	void Ef_ShiXue(HeroManager owner,DataManager dataManager,RoleData roleData,List<HeroManager> targetList)
	{
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			// A kill by any hero raises ATK for the whole team, so with three heroes and _shiXue
			// 20, each kill adds 20 ATK points to each of them.
			SkillTool.ATK_ChangePoint(MyTeamManager.MyHeros[i],_shiXue);
		}
	}
	//仇恨:自身不会死亡一次，每次死亡增加自身X点ATK
	void ChouHen(int val)
	{
		_chouHen = val;
		for(int i=0;i<MyTeamManager.MyHeros.Count;i++)
		{
			// Hooks each hero's DataManager.CheckDie, so the team bonus is granted whenever any
			// single hero raises it.
			MyTeamManager.MyHeros[i].DataManager.CheckDie+=Ef_ChouHen;
		}
	}
	void Ef_ChouHen(HeroManager owner,DataManager dataManager,RoleData roleData,List<HeroManager> targetList)
	{
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			
			// Every hero gains the bonus, including the one whose CheckDie fired.
			SkillTool.ATK_ChangePoint(MyTeamManager.MyHeros[i],_chouHen);
		}
	}
	//狂乱：每消灭一兵的时让自身ATK增加X%
	void KuangLuan(int val)
	{
		// Like ShiXue, this does nothing in INFINITI mode.
		if(GameManager.GAMEMODE == GameManager.GameMODE.INFINITI)
		{
			return;
		}
		_kuangLuan = val;
		for(int i=0;i<MyTeamManager.MyHeros.Count;i++)
		{
			MyTeamManager.MyHeros[i].DataManager.CheckKillTargetNormal+=Ef_KuangLuan;
		}
	}
	void Ef_KuangLuan(HeroManager owner,DataManager dataManager,RoleData roleData,List<HeroManager> targetList)
	{
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			// Uses ATKS_Change rather than ATK_ChangePoint, so this bonus goes through a different
			// SkillTool call than the ATK points in ShiXue.
			SkillTool.ATKS_Change(MyTeamManager.MyHeros[i],_kuangLuan);
		}
	}
	//复仇：每消灭一个英雄则增加自身X%的ATK
	void FuChou(int val)
	{
		_fuChou = val;
		for(int i=0;i<MyTeamManager.MyHeros.Count;i++)
		{
			// Hooks the same CheckDie events as ChouHen, so when both are opened, each such event
			// runs both handlers.
			MyTeamManager.MyHeros[i].DataManager.CheckDie+=Ef_FuChou;
		}
	}
	
	void Ef_FuChou(HeroManager owner,DataManager dataManager,RoleData roleData,List<HeroManager> targetList)
	{
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			SkillTool.ATKS_Change(MyTeamManager.MyHeros[i],_fuChou);
		}
	}
	//纯熟：每当技能冷却时，自身的冷却时间-xs
	void ChunShu(int val)
	{
		// Stores the value and subscribes to the TeamManager action. Nothing is applied until
		// TeamManager invokes TalentChunShuAction.
		_chouShu = val;
		//攻城关中生效
		MyTeamManager.TalentChunShuAction+=Ef_ChunShu;
		
	}
	void Ef_ChunShu()
	{
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			// Passes _chouShu to CdFightUpMiao for every hero each time the action fires.
			SkillTool.CdFightUpMiao(MyTeamManager.MyHeros[i],_chouShu);
		}
	}
	//历练：杀敌兵时，让自身的冷却时间-xs
	void LiLian(int val)
	{
		_liLian = val;
		foreach(var item in MyTeamManager.MyHeros)
		{
			// Subscribes on every hero, so a kill by any of them runs Ef_LiLian once, and every
			// hero's cooldown is cut by _liLian.
			item.DataManager.CheckKillTargetNormal+=Ef_LiLian;
		}
	}
	void Ef_LiLian(HeroManager owner,DataManager dataManager,RoleData roleData,List<HeroManager> targetList)
	{
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			SkillTool.CdFightUpMiao(MyTeamManager.MyHeros[i],_liLian);
		}
	}
	//精湛：技能暴击率增加x%
	void JingZhan(int val)
	{
		_jingZhan = val;
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			// Applied once at setup, with no event, so heroes added to MyHeros later do not
			// receive it.
			SkillTool.CriticalSkill_Change(MyTeamManager.MyHeros[i],_jingZhan);
		}
		
	}
	//神技：技能给自己增加持续时间
	void ShenJi(int val)
	{
		_shenJi = val;
		for(int i=MyTeamManager.MyHeros.Count-1;i>=0;i--)
		{
			// Like JingZhan, this is a one-time change made during Setup for the heroes present at
			// that moment.
			SkillTool.ASkill_Change(MyTeamManager.MyHeros[i],_shenJi);
		}
		
	}
}
