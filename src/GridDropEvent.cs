/*
 * Marks a drop target for GridDragEvent, carrying its item and the callback that decides whether a
 * dragged item is accepted.
 */
using UnityEngine;

public class GridDropEvent : MonoBehaviour 
{
    public delegate bool GridDrop(BaseItem source , BaseItem target);

    public GridDrop callback;

    public GridType type;
    public BaseItem item;

    public static GridDropEvent Get(GameObject go)
    {
        GridDropEvent dre = go.GetComponent<GridDropEvent>();
        if (null == dre)
        {
            dre = go.AddComponent<GridDropEvent>();
        }
        return dre;
    }
}
