/*
 * Shows two card-draw countdowns in the store, refreshed once a second while the component is
 * enabled. Each tick estimates the server's current time and subtracts it from the last draw time
 * plus the free interval in hours. It then writes the remaining time, plus either a free label
 * once the time has run out or the price from cardPricesConfig.
 */
using System;
using UnityEngine;

public class StoreGetCardTime : MonoBehaviour
{
    public UILabel TimeLabel;

    public UILabel FamousTimeLabel;

    public TimeSpan tspan3;

    public TimeSpan famouTimeSpan1;

    public UILabel MengjiangCostLabel;

    public UILabel FamousCostLabel;

    public UILabel SeFamousLabel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnEnable()
    {
        // The first refresh runs at once, then every second; OnDisable cancels it, so nothing
        // ticks while the component is disabled.
        InvokeRepeating("AutoFlashTime", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("AutoFlashTime");
    }
    void AutoFlashTime()
    {
        // Shifts the current UTC clock by serverTicks minus localTicks, the offset between the two
        // stored clocks, to approximate server time.
        var serverCurTime = new DateTime(DateTime.UtcNow.Ticks - UIDataManager.Instance.localTicks + UIDataManager.Instance.serverTicks);
        serverCurTime = serverCurTime.ToLocalTime();
        tspan3 = new DateTime(UIDataManager.Instance.role.RoleInfo.LastGetDiamondCardTick).ToLocalTime().AddHours(UIDataManager.Instance.role.RoleInfo.GetDiamondCardFreeHour) - serverCurTime;

        // This label shows the Hours component alone. The label below adds 24 × Days, so a span of
        // 1 day 2 h 3 min 4 s shows 26:03:04 there.
        TimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", tspan3.Hours, tspan3.Minutes, tspan3.Seconds);
        famouTimeSpan1 = new DateTime(UIDataManager.Instance.role.RoleInfo.LastGetProbDiamodCardTick).ToLocalTime().AddHours(UIDataManager.Instance.role.RoleInfo.GetProbDiamondCardFreeHour) - serverCurTime;
        FamousTimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", 24 * (famouTimeSpan1.Days) + famouTimeSpan1.Hours, famouTimeSpan1.Minutes, famouTimeSpan1.Seconds);
        // Once the interval has passed, the span is negative and the formatted text above is
        // replaced.
        if (tspan3.Ticks < 0)
        {
            TimeLabel.text = "0:00:00";
            MengjiangCostLabel.text = "免费";
        }
        else
        {
            var config = UIDataManager.Instance.cardPricesConfig[GetNewCardType.Diamond];
            MengjiangCostLabel.text = config.Price.ToString();

        }
        if (famouTimeSpan1.Ticks < 0)
        {
            FamousTimeLabel.text = "0:00:00";
            FamousCostLabel.text = "免费";
            SeFamousLabel.text = "免费";
        }
        else
        {
            var config = UIDataManager.Instance.cardPricesConfig[GetNewCardType.ProbDiamond];
            FamousCostLabel.text = config.Price.ToString();
            SeFamousLabel.text = config.Price.ToString();
        }


    }
}
