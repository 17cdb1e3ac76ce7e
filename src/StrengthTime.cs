/*
 * Shows a fatigue recovery tip on the object it is attached to. The text gives the current local
 * time and, when fatigue is below the maximum, how long until the next point and until it is full.
 * One point is recovered every StrengthBackTime minutes. The text is registered with TipsManger
 * once on Start and rebuilt every second while the object is held down. Times are measured on an
 * estimated server clock built from UIDataManager's server and local tick values.
 */
using UnityEngine;
using System;

public class StrengthTime : MonoBehaviour
{
    /// <summary>
    /// Minutes per recovered point, used both by getRebackFatigue and by the two countdowns.
    /// </summary>
    public const int StrengthBackTime = 4; //体力恢复间隔时间
    public System.TimeSpan tspan3;
    public System.TimeSpan famouTimeSpan1;

    void Start()
    {
        AutoFlashTime();
    }

    void Update()
    {
       
    }
    /// <summary>
    /// While held, the tip text is rebuilt once a second, starting immediately; releasing stops the
    /// repeat.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (pressed)
            InvokeRepeating("AutoFlashTime", 0, 1.0f);
        else
        CancelInvoke("AutoFlashTime");
    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
       
    }
    private int getRebackFatigue()
    {
        // Estimated server time is the current UTC ticks shifted by serverTicks minus localTicks.
        // Example: 10 minutes since RecordFatigueTime with 4-minute steps gives 10/4 = 2 by
        // integer division.
        long serverSubTicks = DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks;
        long currentTicks = serverSubTicks + UIDataManager.Instance.serverTicks;
        long recordTicks = UIDataManager.Instance.role.RoleInfo.RecordFatigueTime;
        long oFatigueTimeSpan = (currentTicks - recordTicks) / System.TimeSpan.FromMinutes((double)StrengthBackTime).Ticks;
        return (int)oFatigueTimeSpan;
    }
    /// <summary>
    /// 自动更新时间
    /// </summary>
    private void AutoFlashTime()
    {
        string InformationLeft ="当前时间:"+string.Format("{0:00}:{1:00}:{2:00}", DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second);
        // Without a role, the component switches itself off and registers no tip.
        if (UIDataManager.Instance.role == null)
        {
            this.enabled = false;
            return;
        }
        
        int FatigueCount = UIDataManager.Instance.role.RoleInfo.MaxFatigue - FatigueTimer.GetCurrFatigue();
        if (FatigueCount <= 0)
        {
            InformationLeft += "\n体力已回满";
        }
        else
        {
          
                int ifatigue = getRebackFatigue();
                int currentFatigue = UIDataManager.Instance.role.RoleInfo.MaxFatigue - FatigueTimer.GetCurrFatigue(); ;
                DateTime dt = new DateTime(System.DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks).ToLocalTime();
                // The next point falls at the record time plus (recovered points + 1) steps.
                // Continuing the example, 2 recovered gives 12 minutes after the record, so 2
                // minutes remain.
                DateTime dt2 = new DateTime(UIDataManager.Instance.role.RoleInfo.RecordFatigueTime).ToLocalTime().AddMinutes((ifatigue+1) * StrengthBackTime);
                tspan3 = dt2 - dt;
                InformationLeft += "\n下点体力恢复:" + string.Format("{0:00}:{1:00}:{2:00}",tspan3.Hours,tspan3.Minutes, tspan3.Seconds);

                // Full recovery adds the FatigueCount missing points to the recovered count. With
                // 2 recovered and 3 missing, that is 5 steps, or 20 minutes after the record.
                DateTime dt3 = new DateTime(UIDataManager.Instance.role.RoleInfo.RecordFatigueTime).ToLocalTime().AddMinutes((ifatigue + FatigueCount) * StrengthBackTime);
                tspan3 = dt3 - dt;
                 InformationLeft+= "\n恢复全部体力:" + string.Format("{0:00}:{1:00}:{2:00}",tspan3.Hours,tspan3.Minutes, tspan3.Seconds);

          
        }

        TipsManger.Instance.RegisterTips(gameObject, InformationLeft, new Vector3(-200,1,0), TipsManger.Layer.NORMAL);


    }

     /// <summary>
     /// Returns the StrengthTime on gameObj, adding one only if absent, so repeated calls do not
     /// add a second.
     /// </summary>
     public static StrengthTime get(GameObject gameObj)
    {
        StrengthTime cc = gameObj.GetComponent<StrengthTime>();
        if (cc == null)
        {
            cc = gameObj.AddComponent<StrengthTime>();
        }
        return cc;
    }
}
