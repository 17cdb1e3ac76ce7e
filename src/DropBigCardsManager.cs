/*
 * Shows up to four CardMsLoad slots for DataSource.DropFightCards. SetCardsInfo hides every slot.
 * Go then activates one slot per drop entry, at most four, and has the UIGrid re-lay them. Close
 * hides any active slot through NGUITools.
 */
using System.Collections.Generic;
using UnityEngine;
public class DropBigCardsManager : MonoBehaviour {
public UIGrid MyUiGrid;
public List<CardMsLoad> CardsMsLoads;
public void SetCardsInfo()
   {
	   for(int i =0;i<CardsMsLoads.Count;i++)
	   {
		    CardsMsLoads[i].gameObject.SetActive(false);
	   }
       for (int i = 0; i < DataSource.DropFightCards.Count; i++)
       {
		   if(i>3)
			   break;
		   
           DataSource.DropFightCard temp = DataSource.DropFightCards[i];
       }
   }
public void Go()
{
  for (int i = 0; i < DataSource.DropFightCards.Count; i++)
       {
		   // The i > 3 break keeps to indices 0–3, so CardsMsLoads needs at least as many slots as
		   // the entries shown.
		   if(i>3)
			   break;
		   CardsMsLoads[i].gameObject.SetActive(true);
		   
       }
	   // repositionNow makes the UIGrid arrange its children on its next update, including the
	   // slots just activated.
	   this.MyUiGrid.repositionNow=true;
}
public void Close()
{
    for (int i = 0; i < CardsMsLoads.Count; i++)
    {
        if (NGUITools.GetActive(CardsMsLoads[i].gameObject))
        {
            NGUITools.SetActive(CardsMsLoads[i].gameObject, false);
        }
    }
}
}
