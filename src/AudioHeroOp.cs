/*
 * Picks one skill sound per hero when Setup is given a RoleData, then plays it each time
 * Go_SkillSfx is called. Setup switches on HeroId and stores either a per-hero method or a small
 * lambda in the PlayAudio delegate. Each stored action ends by calling PlayEffectAudio with an
 * effect number, which picks a named clip and passes it to AudioController.Play at
 * AudioTool.soundVolume. Setup must run before Go_SkillSfx for any sound to play. The switch has
 * no default, so an unlisted ID leaves PlayAudio as it was: null on a fresh component, or the
 * action from an earlier Setup call.
 */
using UnityEngine;
using System;

public class AudioHeroOp : MonoBehaviour
{
	public AudioHeroOp ()
	{
	}
	
	/// <summary>
	/// Holds the action chosen by Setup. It is public, so other code can also replace or clear it,
	/// and Go_SkillSfx skips the call while it is null.
	/// </summary>
	public Action PlayAudio;

	public void Setup(RoleData info)
	{
		// Matching is on the exact HeroId string; for example "10503" stores GuanYu, which plays
		// effect 1.
		switch(info.HeroId)
		{
			//刘备
		case "10501":
			PlayAudio = LiuBei;
			break;
			//诸葛亮
		case "10502":
			PlayAudio = ZhuGeLiang;
			break;
			//关羽
		case "10503":
			PlayAudio = GuanYu;
			break;
			//张飞
		case "10505":
			PlayAudio = ZhangFei;
			break;
			//法正
		case "10513":
			PlayAudio = FaZheng;
			break;
			//刘禅
		case "10514":
			PlayAudio = LiuChan;
			break;
			//关兴
		case "10517":
			PlayAudio = Guanxing;
			break;
			//关平
		case "10518":
			PlayAudio = GuanPing;
			break;
			//马谡
		case "10320":
			PlayAudio = MaWei;
			break;
			//周仓
		case "10322":
			PlayAudio = ZhouCang;
			break;
			//孙尚香
		case "20504":
			PlayAudio = SunShangXiang;
			break;
			//小乔
		case "20507":
			PlayAudio = XiaoQiao;
			break;
			//步练师
		case "20510":
			PlayAudio = BuLianShi;
			break;
			//诸葛瑾
		case "20324":
			PlayAudio = ZhuGeJin;
			break;
			//甄姬
		case "30508":
			PlayAudio = ZhenJi;
			break;
			//曹仁
		case "30510":
			PlayAudio = CaoRen;
			break;
			//貂蝉
		case "40501":
			PlayAudio = DiaoChan;
			break;
			//吕布
		case "40506":
			PlayAudio = LvBu;
			break;
			//左慈
		case "40509":
			PlayAudio = ZuoCi;
			break;
			//祝融夫人
		case "40510":
			PlayAudio = ZhuRongFuRen;
			break;
			//張角
		case "40511":
			PlayAudio = ZhangJiao;
			break;
			//孟获
		case "40516":
			PlayAudio = MengHuo;
			break;
			//潘璋
		case "20321":
			PlayAudio = PanZhang;
			break;
			//徐盛
		case "20322":
			PlayAudio = XuSheng;
			break;
			//夏侯惇
		case "30513":
			PlayAudio = XiaHouDun;
			break;
			//荀彧
		case "30516":
			PlayAudio = XunYu;
			break;
			//荀攸
		case "30323":
			PlayAudio = XunYou;
			break;
			//姜子牙
		case "40504":
			PlayAudio = JiangZiYa;
			break;
			//张苞
		case "40323":
			PlayAudio = ZhangBao;
			break;
			//廖化
		case "10323":
			PlayAudio = LiaoHua;
			break;
			//黄盖
		case "20514":
			PlayAudio = HuangGai;
			break;
			//蔡文姬
		case "30509":
			PlayAudio = CaiWenJi;
			break;
			//刘邦
		case "40505":
			PlayAudio = LiuBang;
			break;
			//田丰
		case "40319":
			PlayAudio = TianFeng;
			break;
			//默认buff  扣血
		case "50001":
			PlayAudio = ()=>{
				PlayEffectAudio(12);
			};
			break;
			//默认攻击buff  加攻击
		case "50002":
			PlayAudio = ()=>{
				PlayEffectAudio(2);
			};
			break;
			//默认防御buff 加防御
		case "50003":
			PlayAudio = ()=>{
				PlayEffectAudio(1);
			};
			break;
		case "20516":
			PlayAudio = ()=>{
				PlayEffectAudio(1);
			};
			break;
			//黄月英
		case "10508":
			PlayAudio = ()=>{
				PlayEffectAudio(2);
			};
			break;
		}
	}

	/// <summary>
	/// Maps an effect number to one clip name and plays it at the sound volume read at call time.
	/// Numbers without a case here, such as 3 or 0, fall through the switch and play nothing.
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
	/// Each hero method below fixes one effect number for that hero; a method whose body is empty
	/// makes Go_SkillSfx a silent call for that hero.
	/// </summary>
	private void CaoRen()
	{

	}

	private void TianFeng()
	{
	}

	private void LiuBang()
	{
		PlayEffectAudio(2);
	}

	private void YangXiu()
	{
		PlayEffectAudio(2);
	}

	private void CaiWenJi()
	{
		PlayEffectAudio(13);
	}

	private void ZhangLiao()
	{
		PlayEffectAudio(2);
	}

	private void HuangGai()
	{

	}

	private void GanNing()
	{
		PlayEffectAudio(1);
	}

	private void LiaoHua()
	{
		PlayEffectAudio(1);
	}

	private void ZhangBao()
	{
		PlayEffectAudio(12);
	}

	private void JiangZiYa()
	{
		PlayEffectAudio(12);
	}

	private void XunYou()
	{

	}

	private void XunYu()
	{

	}

	private void XiaHouDun()
	{
		PlayEffectAudio(1);
	}

	private void XuSheng()
	{
		PlayEffectAudio(1);
	}

	private void PanZhang()
	{
	}

	private void ZhangLiang()
	{
		PlayEffectAudio(1);
	}

	private void HuaTuo()
	{
	}

	private void MengHuo()
	{
	}

	private void ZhangJiao()
	{
	}

	private void ZhuRongFuRen()
	{
	}

	private void ZuoCi()
	{
		PlayEffectAudio(2);
	}

	private void LvBu()
	{
		PlayEffectAudio(2);
	}

	private void DiaoChan()
	{
		PlayEffectAudio(1);
	}

	private void LeJin()
	{
		PlayEffectAudio(2);
	}

	private void ZhenJi()
	{
	}

	private void ZhuGeJin()
	{
		PlayEffectAudio(8);
	}

	private void BuLianShi()
	{
		PlayEffectAudio(4);
	}

	private void XiaoQiao()
	{
		PlayEffectAudio(2);
	}

	private void SunShangXiang()
	{
	}

	private void ZhouCang()
	{
		PlayEffectAudio(1);
	}

	private void MaWei()
	{
		PlayEffectAudio(2);
	}

	private void GuanPing()
	{
		PlayEffectAudio(2);
	}

	private void Guanxing()
	{
		PlayEffectAudio(2);
	}

	private void LiuChan()
	{
	}

	private void FaZheng()
	{
		PlayEffectAudio(2);
	}

	private void HuangYueYing()
	{
		PlayEffectAudio(2);
	}

	private void ZhangFei()
	{
		PlayEffectAudio(1);
	}

	private void GuanYu()
	{
		PlayEffectAudio(1);
	}

	private void ZhuGeLiang()
	{
		PlayEffectAudio(2);
	}

	private void LiuBei()
	{

	}


	/// <summary>
	/// Entry point for playing the sound. Calling it before Setup, or after Setup with an unlisted
	/// ID on a fresh component, does nothing because PlayAudio is still null.
	/// </summary>
	public void Go_SkillSfx()
	{
		if (null != PlayAudio)
		{
			PlayAudio();
		}
	}
}
