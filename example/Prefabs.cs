// The lists that the game's prefabs (not in the repository) hold in their scripts' Inspector fields.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Prefabs
{
    public static readonly Dictionary<Type, Action<MonoBehaviour>> Wiring = new Dictionary<Type, Action<MonoBehaviour>>
    {
        { typeof(BattlePassReward), WirePassReward },
        { typeof(SaoDangManger), WireSweepResults },
        { typeof(SaoDangItem), WireSweepRow },
    };

    /// <summary>The ten-sweep results (on MapMessage): rows copied from an inactive row into SaoDangTenTime/Grid.</summary>
    static void WireSweepResults(MonoBehaviour script)
    {
        SaoDangManger panel = (SaoDangManger)script;
        panel.PaTransform = panel.transform.Find("SaoDangTenTime/Grid");
        panel.PreItem = panel.transform.Find("SaoDangTenTime/Row").gameObject;
        panel.PreItem.SetActive(false);
        panel.PreItem.AddComponent<SaoDangItem>();
    }

    /// <summary>A ten-sweep row: four reward slots (Item0..Item3, each a Sprite, Frame and Stone).</summary>
    static void WireSweepRow(MonoBehaviour script)
    {
        SaoDangItem row = (SaoDangItem)script;
        row.TenItems = Slots(row, 4).Select(item => item.gameObject).ToArray();
        row.TenSprites = Slots(row, 4).Select(item => item.Find("Sprite").GetComponent<UISprite>()).ToArray();
        row.TenFrames = Slots(row, 4).Select(item => item.Find("Frame").GetComponent<UISprite>()).ToArray();
        row.TenStones = Slots(row, 4).Select(item => item.Find("Stone").GetComponent<UISprite>()).ToArray();
    }

    /// <summary>The chapter chest panel: three reward slots (Item0..Item2, each a Sprite and a Label) and the chest sprite.</summary>
    static void WirePassReward(MonoBehaviour script)
    {
        BattlePassReward panel = (BattlePassReward)script;
        panel.ItemSprite = Slots(panel, 3).Select(item => item.Find("Sprite").GetComponent<UISprite>()).ToList();
        panel.ItemLabels = Slots(panel, 3).Select(item => item.Find("Label").GetComponent<UILabel>()).ToList();
    }

    static IEnumerable<Transform> Slots(MonoBehaviour script, int count)
    {
        return Enumerable.Range(0, count).Select(i => script.transform.Find("Item" + i));
    }
}
