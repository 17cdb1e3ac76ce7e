using UnityEngine;

/// <summary>
/// The fight's countdown clock; Time is the seconds left, shown on the clock's label. When it runs
/// out the fight is over (GameManager.TimeOver). A clock never started, or started with no time (the
/// show fight's stage has no LastTime), stays still, whatever ContinuTimeCount asks.
/// </summary>
public class TimeCount : MonoBehaviour
{
    public int Time;

    private UILabel _label;
    private bool _running;
    private bool _paused;
    private float _second;

    void Awake()
    {
        _label = GetComponent<UILabel>();
    }

    public void StarTimeCount(int seconds)
    {
        Time = seconds;
        _second = 0;
        _running = seconds > 0;
        _paused = false;
        ShowTime();
    }

    public void StopTime()
    {
        _paused = true;
    }

    public void ContinuTimeCount()
    {
        _paused = false;
    }

    void Update()
    {
        if (!_running || _paused)
        {
            return;
        }
        _second += UnityEngine.Time.deltaTime;
        if (_second < 1)
        {
            return;
        }
        _second -= 1;
        Time--;
        ShowTime();
        if (Time > 0)
        {
            return;
        }
        _running = false;
        // Heroes stop choosing attacks once the time is over.
        GameManager.Instace.HasTimeOver = true;
        GameManager.Instace.TimeOver();
    }

    private void ShowTime()
    {
        _label.text = string.Format("{0:D2}:{1:D2}", Time / 60, Time % 60);
    }
}
