using UnityEngine;

/// <summary>
/// The infusion effect on the "ZhuLing" child of the note-ling screen (NoteLingView.buff). Go plays
/// it once a stone infusion has gone through.
/// </summary>
public class ZhuLingBuff : MonoBehaviour
{
    private const float ShowTime = 1.5f;

    public void Go()
    {
        gameObject.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", ShowTime);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
