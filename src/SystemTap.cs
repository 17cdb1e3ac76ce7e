/*
 * Pause window for the battle scene. Go shows it, freezes game time, hides the skill camera and,
 * in boss mode, stops the boss cooldown. Close undoes each of these steps and clears the screen
 * fade. Exit ends the battle and returns to the UI level.
 */
using UnityEngine;

public class SystemTap : MonoBehaviour
{
    public UIPanel ScreenFade;
    public GameManager GameManager;
    public GameObject Window;
    public UiSkillManager UiSkillManager;

    void Start()
    {
        // Replaces any GameManager assigned in the inspector with the one found on the object
        // named _GameManager.
        GameManager = GameObject.Find("_GameManager").GetComponent<GameManager>();
    }

    public void Go()
    {
        Window.SetActive(true);
        GameManager.PauseTime();
        GameManager.Close_SkillCamera();
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
            GameManager.PlotManagerBoss.StopCd();

        }
      

    }

    public void Close()
    {
        GameManager.RecoverTime();
        GameManager.Open_SkillCamera();
       
        Window.SetActive(false);
        if (GameManager.GAMEMODE == GameManager.GameMODE.BOSS)
        {
            GameManager.PlotManagerBoss.CD_Continue();

        }
     
        // The fade panel is optional, so it is only reset when one is set.
        if (ScreenFade)
        {
            ScreenFade.alpha = 0;
        }
    }

    public void Exit()
    {
        // GameOver is set before the UI level loads. The time scale is also set to 1 directly, as
        // well as through RecoverTime.
        GameManager.GameOver = true;
        GameManager.RecoverTime();
        GameManager.CloseUi();
        SceneControl.Instance.LoadUILevel();
        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ROLE_INFO");
        Time.timeScale = 1f;
    }
}
