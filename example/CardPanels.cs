// The card bag panel that the game finds under the Center anchor, with what its prefab holds (the prefab is not in the repository).
using UnityEngine;

public static class CardPanels
{
    /// <summary>Charactar, hidden: its three tabs in one group with the bag tab on, and the fragment drop list with four rows in view.</summary>
    public static void Build(GameObject uiRoot)
    {
        Transform charactar = uiRoot.transform.Find("Camera/CenterAnchor/Charactar");
        charactar.gameObject.SetActive(false);
        foreach (string tab in new[] { "TabBtns/Bag", "TabBtns/PartCard", "TabBtns/Zhuling" })
        {
            charactar.Find(tab).GetComponent<UIToggle>().group = 12;
        }
        charactar.Find("TabBtns/Bag").GetComponent<UIToggle>().value = true;
        Transform drops = charactar.Find("Tab/PartCard/PartCardGet/ClipView");
        drops.Find("Panel").GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 600f, 400f);
        drops.Find("Panel").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        ((BoxCollider)drops.Find("Item").gameObject.collider).size = new Vector3(600f, 100f, 0f);
    }
}
