/*
 * Holds the player team and three enemy teams, and pairs the player with one enemy team per fight.
 * SetFight picks the enemy team by fight number. SetupFight then points each team's
 * CurentEnemyHeros and CurentEnemyTeam at the other, and UpdateTarget records the heroes in seats
 * 1 and 4 on GameManager. Other methods resolve a team from a name or tag. For skill displays they
 * pause or resume team animations, player hero cooldowns and the screen mask together.
 */
using UnityEngine;

/// <summary>
/// 战场管控（包含战斗队伍序列表、车、镜头管理） heros 几对几队伍，总heros
/// </summary>
public class TeamMainManager : MonoBehaviour
{
    public MainCameraManager MainCameraManager;
    public GameManager GameManager;
    public Transform ArrowStore;
    public TeamManager PlayerTeamManager;
    public TeamManager EnemyTeamManager;
    public TeamManager EnemyTeamManager1;
    public TeamManager EnemyTeamManager2;
    public TeamManager EnemyTeamManager3;
    /// <summary>
    /// Slots 0 to 2 are read by Setup and SetFight, so all three must be assigned before Setup
    /// runs.
    /// </summary>
    public TeamManager[] EnemyTeamsManagers = new TeamManager[3];
    [HideInInspector]
    public float Hight;
    [HideInInspector]
    public float Wide;
    [HideInInspector]
    public float Y;
    [HideInInspector]
    public float Row1Dis;
    [HideInInspector]
    public float Row2Dis;
    [HideInInspector]
    public float ERow1Dis;
    [HideInInspector]
    public float ERow2Dis;
    public int TotalHerosDie;

    /// <summary>
    /// Sets up the player team and every enemy slot in one call; the SetupXTeam methods below each
    /// set up a single team.
    /// </summary>
    public void Setup()
    {
        PlayerTeamManager.Setup();
        EnemyTeamsManagers[0].Setup();
        EnemyTeamsManagers[1].Setup();
        EnemyTeamsManagers[2].Setup();
    }

    public void SetupPlayerTeam() //设置战队
    {
        PlayerTeamManager.Setup();
    }

    public void SetupEnemy1Team() //设置敌人1
    {
        EnemyTeamsManagers[0].Setup();
    }

    public void SetupEnemy2Team() //设置敌人2
    {
        EnemyTeamsManagers[1].Setup();
    }

    public void SetupEnemy3Team() //设置敌人3
    {
        EnemyTeamsManagers[2].Setup();
    }

    /// <summary>
    /// Fight numbers 1 to 3 map to slots 0 to 2. Any other number changes nothing and leaves the
    /// previous pairing in place.
    /// </summary>
    public void SetFight(int fightNum) //设置当前场次
    {
        switch (fightNum)
        {
            case 1:
                EnemyTeamManager = EnemyTeamsManagers[0];
                SetupFight();
                break;
            case 2:
                EnemyTeamManager = EnemyTeamsManagers[1];
                SetupFight();
                break;
            case 3:
                EnemyTeamManager = EnemyTeamsManagers[2];
                SetupFight();
                break;
            default:
                break;
        }
    }

    private void SetupFight()
    {
        // The links are set in both directions, so each team's enemy list is the other team's
        // MyHeros.
        EnemyTeamManager.CurentEnemyHeros = PlayerTeamManager.MyHeros;
        EnemyTeamManager.CurentEnemyTeam = PlayerTeamManager;

        PlayerTeamManager.CurentEnemyHeros = EnemyTeamManager.MyHeros;
        PlayerTeamManager.CurentEnemyTeam = EnemyTeamManager;
        // Runs after EnemyTeamManager is chosen, because it reads that team's heroes.
        UpdateTarget();
    }

    /// <summary>
    /// Seat 1 fills TargetPlayer1 or TargetEnemy1, and seat 4 fills the matching 2 field. If
    /// several heroes share a seat, the last in the list wins; a missing seat leaves the earlier
    /// value untouched.
    /// </summary>
    public void UpdateTarget()
    {
        for (int i = 0; i < PlayerTeamManager.MyHeros.Count; i++)
        {
            if (PlayerTeamManager.MyHeros[i].RoleData.Seat == 1)
            {
                GameManager.TargetPlayer1 = PlayerTeamManager.MyHeros[i];
            }
            if (PlayerTeamManager.MyHeros[i].RoleData.Seat == 4)
            {
                GameManager.TargetPlayer2 = PlayerTeamManager.MyHeros[i];
            }
        }
        for (int i = 0; i < EnemyTeamManager.MyHeros.Count; i++)
        {
            if (EnemyTeamManager.MyHeros[i].RoleData.Seat == 1)
            {
                GameManager.TargetEnemy1 = EnemyTeamManager.MyHeros[i];
            }
            if (EnemyTeamManager.MyHeros[i].RoleData.Seat == 4)
            {
                GameManager.TargetEnemy2 = EnemyTeamManager.MyHeros[i];
            }
        }
    }

    public void GetTeamOverMs(GameManager.Winer info)
    {
        GameManager.GetGameWinMs(info);
    }

    private void EnsureNoerror(TeamManager manager)
    {
         manager.TeamEnsureNoerror();
    }

    /// <summary>
    /// Any string other than "Player" returns the player team.
    /// </summary>
    public TeamManager GetOtherTeam(string team)
    {
        return team == "Player" ? EnemyTeamManager : PlayerTeamManager;
    }

    /// <summary>
    /// A call with "Enemy" does nothing, so only a call with any other value starts both teams
    /// walking together.
    /// </summary>
    public void BothTeamGoFight(string team = "Player")
    {
        
        if (team == "Enemy") //统一触发
        { return;}
        
        PlayerTeamManager.TeamWalk(); //主控
        EnemyTeamManager.TeamWalk(); 
    }

    /// <summary>
    /// Decides by the GameObject's tag; any owner not tagged "Player" gets the player team as its
    /// enemy.
    /// </summary>
    public TeamManager GetMyEnemyTeam(GameObject owner)
    {
        return owner.tag == "Player" ? EnemyTeamManager : PlayerTeamManager;
    }
    public TeamManager GetMyTeam(GameObject owner)
    {
        return owner.tag == "Player" ? PlayerTeamManager : EnemyTeamManager;
    }

    public void SkillShowOn()
    {
        PauseTime();
        MaskScreenOn();
    }

    public void SkillShowOff()
    {
        RecoverTime();
        MaskScreenOff();
    }

    /// <summary>
    /// The global animation flag is cleared first here and set again last in RecoverTime. Cooldowns
    /// are paused only for player heroes; enemy heroes only stop animating.
    /// </summary>
    public void PauseTime()
    {
        DataSource.AnimationTimeNor = false;
        PlayerTeamManager.TeamStopAnimation(); 
        for (int i = PlayerTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            PlayerTeamManager.MyHeros[i].CdStop();
        }
        EnemyTeamManager.TeamStopAnimation();
    }

    public void RecoverTime()
    {
        PlayerTeamManager.TeamRecoverAnimation();
        for (int i = PlayerTeamManager.MyHeros.Count - 1; i >= 0; i--)
        {
            PlayerTeamManager.MyHeros[i].CdContinue();
        }
        EnemyTeamManager.TeamRecoverAnimation();
        DataSource.AnimationTimeNor = true;
    }

    private void MaskScreenOn()
    {
        MainCameraManager.MaskScreenOn();
    }

    private void MaskScreenOff()
    {
        MainCameraManager.MaskScreenOff();
    }

    //显示选中时高光
    public void MakeHightLine(GameObject ob,bool b)
    {
        ob.layer = b ? 14 : 10;
    }
}
