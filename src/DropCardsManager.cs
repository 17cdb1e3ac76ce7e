/*
 * Shows up to six DropCardItem slots for DataSource.DropFightCards and opens ShowCard for the
 * tapped slot. Start wires each slot's click to CardShow. SetCardsInfo hides all slots and hands
 * entries 0–5 to them. Go then activates those slots and re-lays out the grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropCardsManager : MonoBehaviour {

    public UIGrid MyUiGrid;
    public List<DropCardItem> Cards;
    public ShowFightCard ShowCard;
    void Start()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            UIEventListener.Get(Cards[i].gameObject).onClick = CardShow;
        }
    } 
    public void CardShow(GameObject ob)
    {
        // The entry is read back from the clicked object's DropCardItem, so this handler only fits
        // objects carrying that component.
        DataSource.DropFightCard temp = ob.GetComponent<DropCardItem>().CardMs;
        ShowCard.Setup(temp);
    }

   public void SetCardsInfo()
   {
	   for(int i =0;i<Cards.Count;i++)
	   {
		    Cards[i].gameObject.SetActive(false);
	   }
       for (int i = 0; i < DataSource.DropFightCards.Count; i++)
       {
		   // The i > 5 break keeps to indices 0–5, so Cards needs at least as many slots as the
		   // entries shown.
		   if(i>5)
			   break;
           DataSource.DropFightCard temp = DataSource.DropFightCards[i];
           Cards[i].Setup(temp);
       }
   }
   public void Go()
{
  for (int i = 0; i < DataSource.DropFightCards.Count; i++)
       {
		   if(i>5)
			   break;
		   Cards[i].gameObject.SetActive(true);
		   
       }
	   this.MyUiGrid.repositionNow=true;
}
}
