using UnityEngine;

/// <summary>
/// The revive panel shown when the player's team has fallen (GameManager.RecoverTip). Confirm
/// revives the team, Cancel lets the fight be lost; either answer goes to GameManager.GetReviveMs
/// and closes the panel.
/// </summary>
public class Recover : MonoBehaviour
{
    void Awake()
    {
        UIEventListener.Get(transform.Find("Btn_Confirm").gameObject).onClick = go => Answer(true);
        UIEventListener.Get(transform.Find("Btn_Cancel").gameObject).onClick = go => Answer(false);
    }

    private void Answer(bool revive)
    {
        gameObject.SetActive(false);
        GameManager.Instace.GetReviveMs(revive);
    }
}
