// The recruit and evolve effects that the start scene holds under Main (UITool.FindUIEffect looks there first), as the Inspector wires them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Effects
{
    /// <summary>Main, with the single draw (Chouka), the ten draw (LianChou with its CardGrid) and the evolve effect (JinHua), all hidden.</summary>
    public static void Build(GameObject main)
    {
        GameObject face = CardFace();
        BuildChouka(Hidden(main, "Chouka"), face);
        BuildLianChou(Hidden(main, "LianChou"), face);
        BuildJinHua(main);
        BuildSelect(Hidden(main, "SelectCharcter"));
    }

    /// <summary>The opening's hero carousel (NewSelectCharacter), hidden: three cards and its camera.</summary>
    static void BuildSelect(GameObject go)
    {
        NewSelectCharacter select = Child(go, "GameObject").AddComponent<NewSelectCharacter>();
        select.MainGo = go;
        select.roles = Enumerable.Range(0, 3).Select(i => Child(select.gameObject, "Card" + i)).ToList();
        select.roles.ForEach(card => card.AddComponent<BoxCollider>());
        select.MyCamera = Child(go, "Camera").AddComponent<Camera>().transform;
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

    /// <summary>JinHua, hidden: the two merging cards, the new card and its cover, the circles, the ground, the flash and the cameras.</summary>
    static void BuildJinHua(GameObject main)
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
        return parent.transform.Find(name).gameObject;
    }
}
