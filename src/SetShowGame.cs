/*
 * Holds battle setup data as public fields: one set of six-slot arrays for the player's heroes,
 * another for the enemies, and two static stage and chapter values shared by every instance. It
 * has no methods, so other code fills and reads these fields directly.
 */
using UnityEngine;

public class SetShowGame : MonoBehaviour
{
    /// <summary>
    /// Static, so the value survives scene loads and is the same for every SetShowGame component.
    /// </summary>
    public static int Stage = 1;
    public static int Chapter = 0x12;
    public bool BBoss;
    /// <summary>
    /// Each array is created with six entries, so ints start at zero and strings and BattleConfig
    /// entries start null until filled. Unity serializes public fields, so Inspector data can
    /// replace these defaults.
    /// </summary>
    public string[] MyEnemyId = new string[6];
    public Vector3[] MyEnemyScale = new Vector3[6];
    public int[] MyEnemySeats = new int[6];
    /// <summary>
    /// Kept beside the arrays; the arrays stay six long whatever this holds.
    /// </summary>
    public int MyHeroNum;
    public string[] MyHeroId = new string[6];
    public int[] MyHeroSeats = new int[6];
    public int[] MyHeroQulity = new int[6];
    public int[] MyHeroJob = new int[6];
    public int[] MyHeroAtk = new int[6];
    public int[] MyHeroCriticalAdd = new int[6];
    public int[] MyHeroCritical = new int[6];
    public int[] MyHeroDf = new int[6];
    public int[] MyHeroDodge = new int[6];
    public int[] MyHeroHp = new int[6];
    public int[] MyHeroSkillCd = new int[6];
    public int[] MyHeroSkillCdGo = new int[6];
    public int[] MyHeroIsBeiDong = new int[6];
    public int[] MyHeroSkillType = new int[6];
    public int[] MyHeroSkillData1 = new int[6];
    public int[] MyHeroSkillData2 = new int[6];
    public int[] MyHeroSkillData3 = new int[6];
    public int[] MyHeroSkillTarget = new int[6];
    public int[] MyHerosFujiang = new int[6];
    public int[] MyHerosFujiangData1 = new int[6];
    public int[] MyHerosFujiangData2 = new int[6];
    public int[] MyHerosFujiangData3 = new int[6];
    public BattleConfig[] MyHeroBattleConfigs = new BattleConfig[6];
    public int MyEnemyHeroNum;
    public string[] MyEnemyName = new string[6];
    public int[] MyEnemyJob = new int[6];
    public int[] MyEnemyQulity = new int[6];
    public int[] MyEnemyAtk = new int[6];
    public int[] MyEnemyCriticalAdd = new int[6];
    public int[] MyEnemyCritical = new int[6];
    public int[] MyEnemyDf = new int[6];
    public int[] MyEnemyDodge = new int[6];
    public int[] MyEnemyHp = new int[6];
    public int[] MyEnemySkillCd = new int[6];
    public int[] MyEnemySkillCdGo = new int[6];
    public int[] MyEnemyIsBeiDong = new int[6];
    public int[] MyEnemySkillType = new int[6];
    public int[] MyEnemySkillData1 = new int[6];
    public int[] MyEnemySkillData2 = new int[6];
    public int[] MyEnemySkillData3 = new int[6];
    public int[] MyEnemySkillTarget = new int[6];
    public int[] MyEnemyFujiang = new int[6];
    public int[] MyEnemyFujiangData1 = new int[6];
    public int[] MyEnemyFujiangData2 = new int[6];
    public int[] MyEnemyFujiangData3 = new int[6];
    public BattleConfig[] MyEnemyBattleConfigs = new BattleConfig[6];
}
