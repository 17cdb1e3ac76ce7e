/*
 * Fills the attack-mode chooser panel for the hero on the embattle screen's current card and shows
 * it. Open writes the two descriptions for that hero's character type and marks the hero's current
 * mode. Choosing either mode only closes the panel.
 */
using UnityEngine;

public class SelectModeManager : MonoBehaviour
{
    public UiEmbattle UiEmbattle;
    public UILabel ModeLabelA;
    public UILabel ModeLabelB;
    public GameObject CurrentA;
    public GameObject CurrentB;
    public string DesArcherA = "攻击速度提高20%";
    public string DesArcherB = "对敌方血量最低的敌人造成80%伤害";
    public string DesWizardA = "暴击率提高30%";
    public string DesWizardB = "每次攻击对敌方全体造成30的伤害";
    public string DesFighterA = "攻击力提高20%";
    public string DesFighterB = "降低50%所承受的伤害";
   

    public void SelectModeA()
    {
        Close();
    }

    public void SelectModeB()
    {
        Close();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
        BattleConfig config = UiEmbattle.CurrentCard.GetComponent<CardItem>().MyHerosMs;
        int cartype = config.hero.Character;
        int mode = config.hero.Mode;
        // Character 0 takes the fighter texts, 1 the archer texts and 2 the wizard texts. Any
        // other value leaves the labels with whatever text they had before.
        switch (cartype)
        {
            case 0:
                ModeLabelA.text = DesFighterA;
                ModeLabelB.text = DesFighterB;
                break;
            case 1:
                ModeLabelA.text = DesArcherA;
                ModeLabelB.text = DesArcherB;
                break;
            case 2:
                ModeLabelA.text = DesWizardA;
                ModeLabelB.text = DesWizardB;
                break;
        }
        // Mode 0 marks option A and mode 1 marks option B. Any other value leaves both markers as
        // they were.
        switch (mode)
        { 
            case 0:
                CurrentA.SetActive(true);
                CurrentB.SetActive(false);
                break;
            case 1:
                CurrentA.SetActive(false);
                CurrentB.SetActive(true);
                break;
        }

    }
       
}
