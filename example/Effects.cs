// The recruit effects that the start scene holds under Main (UITool.FindUIEffect looks there first), as the Inspector wires them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Effects
{
    /// <summary>Main, with the single draw (Chouka) and the ten draw (LianChou with its CardGrid), both hidden.</summary>
    public static void Build(GameObject main)
    {
        GameObject face = CardFace();
        BuildChouka(Hidden(main, "Chouka"), face);
        BuildLianChou(Hidden(main, "LianChou"), face);
    }

    /// <summary>Card back fades, turns, and the face turns in; Btn1 draws again, Btn2 closes.</summary>
    static void BuildChouka(GameObject go, GameObject face)
    {
        Chouka chouka = go.AddComponent<Chouka>();
        chouka.PreCardMsLoad = face;
        chouka.Camera = Hidden(go, "Camera");
        chouka.Tips = Child(go, "Tips");
        chouka.Ef = Child(go, "Ef");
        chouka.StarOff = Child(go, "StarOff");
        Child(go, "UI Root (3D)");
        chouka.Btn1 = Button(go, "Btn1", chouka, "AgainBtn");
        chouka.Btn2 = Button(go, "Btn2", chouka, "CloseBtn");
        chouka.CardBMaskt = Child(go, "CardBMaskt").AddComponent<UITexture>();
        chouka.CardBMasktTweenAlpha = chouka.CardBMaskt.gameObject.AddComponent<TweenAlpha>();
        chouka.CardBMasktTweenAlpha.to = 0f;
        chouka.CardBMasktTweenAlpha.onFinished.Add(new EventDelegate(chouka, "OnFinishAlp"));
        UnityHost.Wire(chouka);
    }

    /// <summary>The grid deals the cards (TenCard) and turns them; Button1 draws again, Button2 closes.</summary>
    static void BuildLianChou(GameObject go, GameObject face)
    {
        LianChou lianChou = go.AddComponent<LianChou>();
        lianChou.PreCardMsLoad = face;
        CardGrid grid = Child(go, "CardGrid").AddComponent<CardGrid>();
        lianChou.CardGrid = grid;
        grid.Button1 = Child(grid.gameObject, "Button1");
        grid.Button2 = Child(grid.gameObject, "Button2");
        grid.Camera = Child(grid.gameObject, "Camera");
        grid.AnimatCamera = Child(grid.gameObject, "AnimatCamera");
        grid.CardPrefabs = (GameObject)Resources.Load("UIEffect/TenCard");
        CardAnimaControl card = grid.CardPrefabs.AddComponent<CardAnimaControl>();
        card.Back = grid.CardPrefabs.transform.Find("Back").gameObject;
        UnityHost.Wire(lianChou);
        UnityHost.Wire(grid);
    }

    /// <summary>The card face prefab (CardMsLoad): five stars, the name in sprites, leadership and type labels.</summary>
    static GameObject CardFace()
    {
        GameObject face = (GameObject)Resources.Load("UIEffect/CardMsLoad");
        CardMsLoad load = face.AddComponent<CardMsLoad>();
        load.Stars = Enumerable.Range(0, 5).Select(i => Child(face, "Star" + i)).ToList();
        load.Names = Enumerable.Range(0, 4).Select(i => Child(face, "Name" + i).AddComponent<UISprite>()).ToList();
        load.StarOff = Child(face, "StarOff");
        load.Suipian = Child(face, "Suipian");
        return face;
    }

    static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method)
    {
        GameObject button = Child(parent, name);
        button.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
        return button;
    }

    static GameObject Hidden(GameObject parent, string name)
    {
        GameObject child = Child(parent, name);
        child.SetActive(false);
        return child;
    }

    static GameObject Child(GameObject parent, string name)
    {
        return parent.transform.Find(name).gameObject;
    }
}
