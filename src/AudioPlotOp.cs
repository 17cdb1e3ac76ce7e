/*
 * Works like AudioHeroOp but for its own set of hero IDs. Setup stores an action in PlayAudio by
 * HeroId, Go_SkillPlotSfx runs it, and each action calls PlayEffectAudio with an effect number
 * that picks the clip played at AudioTool.soundVolume. The two classes keep separate mappings, so
 * one ID can sound different in each: "40504" plays effect 1 here but effect 12 in AudioHeroOp. An
 * unlisted ID leaves PlayAudio unchanged.
 */
using UnityEngine;
using System;

public class AudioPlotOp : MonoBehaviour
{
	public AudioPlotOp ()
	{
	}

	public Action PlayAudio;

	public void Setup(RoleData info)
	{
		switch(info.HeroId)
		{
			//甘宁
		case "20512":
			PlayAudio = GanNing;
			break;
			//黄月英
		case "10508":
			PlayAudio = HuangYueYing;
			break;
			//杨修
		case "30324":
			PlayAudio = YangXiu;
			break;
			//乐进
		case "30321":
			PlayAudio = LeJin;
			break;
			//张辽
		case "30507":
			PlayAudio = ZhangLiao;
			break;
			//甄姬
		case "30508":
			PlayAudio = ZhenJi;
			break;
			//张梁
		case "40324":
			PlayAudio = ZhangLiang;
			break;
			//华佗
		case "40517":
			PlayAudio = HuaTuo;
			break;
			//张苞
		case "40323":
			PlayAudio = ZhangBao;
			break;
			//姜子牙
		case "40504":
			PlayAudio = JiangZiYa;
			break;
			//默认buff  扣血
		case "50001":
			// "50001" reuses the HuangYueYing method, so it plays the same effect 2 as "10508".
			PlayAudio = HuangYueYing;
			break;
			//默认攻击buff  加攻击
		case "50002":
			PlayAudio = ()=>{
				PlayEffectAudio(12);
			};
			break;
			//默认防御buff 加防御
		case "50003":
			PlayAudio = ()=>{
				PlayEffectAudio(1);
			};
			break;
		}
	}

	/// <summary>
	/// Unlike the AudioHeroOp copy, this switch also has case 3, which HuaTuo uses; numbers outside
	/// 1 to 13 play nothing.
	/// </summary>
	private void PlayEffectAudio(int effectNum)
	{
		switch(effectNum)
		{
		case 1:
			AudioController.Play("Skill_01_贯穿",AudioTool.soundVolume);
			break;
		case 2:
			AudioController.Play("Skill_02_爆炸",AudioTool.soundVolume);
			break;
		case 3:
			AudioController.Play("Skill_03_恢复",AudioTool.soundVolume);
			break;
		case 4:
			AudioController.Play("Skill_04_燃烧",AudioTool.soundVolume);
			break;
		case 5:
			AudioController.Play("Skill_05_洪水",AudioTool.soundVolume);
			break;
		case 6:
			AudioController.Play("Skill_06_箭雨",AudioTool.soundVolume);
			break;
		case 7:
			AudioController.Play("Skill_07_奔腾",AudioTool.soundVolume);
			break;
		case 8:
			AudioController.Play("Skill_08_蓄能",AudioTool.soundVolume);
			break;
		case 9:
			AudioController.Play("Skill_09_射击",AudioTool.soundVolume);
			break;
		case 10:
			AudioController.Play("Skill_10_刀剑",AudioTool.soundVolume);
			break;
		case 11:
			AudioController.Play("Skill_11_法阵",AudioTool.soundVolume);
			break;
		case 12:
			AudioController.Play("Skill_12_雷鸣",AudioTool.soundVolume);
			break;
		case 13:
			AudioController.Play("Skill_13_冰霜",AudioTool.soundVolume);
			break;
		}
	}

	/// <summary>
	/// Does nothing until Setup has stored an action for a listed ID.
	/// </summary>
	public void Go_SkillPlotSfx()
	{
		if(null != PlayAudio)
		{
			PlayAudio();
		}
	}

	private void GanNing()
	{
		PlayEffectAudio(2);
	}

	private void HuangYueYing()
	{
		PlayEffectAudio(2);
	}

	private void LeJin()
	{
		PlayEffectAudio(2);
	}

	private void YangXiu()
	{
		PlayEffectAudio(2);
	}

	private void ZhangLiao()
	{
		PlayEffectAudio(2);
	}

	private void ZhenJi()
	{
		PlayEffectAudio(2);
	}

	private void ZhangBao()
	{
		PlayEffectAudio(1);
	}

	private void ZhangLiang()
	{
		PlayEffectAudio(1);
	}

	private void HuaTuo()
	{
		PlayEffectAudio(3);
	}

	private void JiangZiYa()
	{
		PlayEffectAudio(1);
	}
}
