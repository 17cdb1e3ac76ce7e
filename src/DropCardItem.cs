/*
 * Holds one drop slot's icon, its fragment marker and the DropFightCard that DropCardsManager
 * reads back on click.
 */
using UnityEngine;

public class DropCardItem : MonoBehaviour { 

    public bool IsCard;
   
    public UITexture HeroIcon;
    public GameObject Frag;

    [HideInInspector]
    public DataSource.DropFightCard CardMs;

    public void Setup(DataSource.DropFightCard info)
    {
    }

    
}
