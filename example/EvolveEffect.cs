// The evolve effect that the start scene holds under Main (UITool.FindUIEffect looks there first), as the Inspector wires it.
using System.Linq;
using UnityEngine;

public static class EvolveEffect
{
    /// <summary>JinHua, hidden: the two merging cards, the new card and its cover, the circles, the ground, the flash and the cameras.</summary>
    public static void Build(GameObject main)
    {
        GameObject go = Child(main, "JinHua");
        EvolveManager manager = go.AddComponent<EvolveManager>();
        manager.JinHua = go;
        manager.RightCard = Card(go, "RightCard", manager);
        manager.LefttCard = Card(go, "LefttCard", manager);
        manager.RightCard.Compeleter = true;
        manager.NewCardCover = Card(go, "NewCardCover", manager);
        manager.NewCardMan = Card(go, "NewCardMan", manager).gameObject;
        manager.HighLineFaZhen = Child(go, "HighLineFaZhen");
        manager.Ground = Child(go, "Ground");
        manager.FaZhen = Child(go, "FaZhen");
        manager.FlashEffect = Child(go, "FlashEffect");
        manager.Camera = Child(go, "Camera");
        manager.CameraFX = Child(go, "CameraFX");
        manager.CameraFX.AddComponent<Camera>();
        manager.CameraNewCard = Child(go, "CameraNewCard");
        go.SetActive(false);
    }

    /// <summary>A card of the effect: its face (CardMsLoad with five stars and the name in sprites) and its moves (EvolveCard).</summary>
    static EvolveCard Card(GameObject parent, string name, EvolveManager manager)
    {
        GameObject go = Child(parent, name);
        CardMsLoad face = go.AddComponent<CardMsLoad>();
        face.Stars = Enumerable.Range(0, 5).Select(i => Child(go, "Star" + i)).ToList();
        face.Names = Enumerable.Range(0, 4).Select(i => Child(go, "Name" + i).AddComponent<UISprite>()).ToList();
        face.StarOff = Child(go, "StarOff");
        face.Suipian = Child(go, "Suipian");
        EvolveCard card = go.AddComponent<EvolveCard>();
        card.EvloEvolveManager = manager;
        return card;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
