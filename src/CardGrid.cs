/*
 * Presents a card draw: a pooled card is spawned for each non-null hero config, tweened into two
 * rows and flipped, then the two buttons appear. Setup fills CardListOb and starts AnimationGo,
 * which mutes music, calls CardSort and polls _myCount until every move tween's completion
 * callback has counted its card. Reset, also run from OnDisable, stops the sequence and returns
 * the cards to the pool so Setup can run again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class CardGrid : MonoBehaviour
{
    public GameObject Button1;
    public GameObject Button2;
    public GameObject Camera;
    public GameObject AnimatCamera;
    public UISprite Mask;
    public CameraDrag DragOb;
    /// <summary>
    /// Pre卡片预制体
    /// </summary>
    public List<GameObject> CardListOb;
    /// <summary>
    /// 一行最多显示的卡片数
    /// </summary>
    public int MaxPerLine;
    /// <summary>
    /// 卡片Row单元格之间的宽度
    /// </summary>
    public float CellWidth = 150f;
    /// <summary>
    /// 卡片Row单元格之间的高度
    /// </summary>
    public float CellHeight = 200f;
    /// <summary>
    /// 每张卡多久翻转动一下
    /// </summary>
    public float RoteTime;
    /// <summary>
    /// 层深
    /// </summary>
    int _depth = 1;

    public GameObject CardPrefabs;
    private GameObject _myCards;
    private int _myCount;

    public static float MusicVolume;

    /// <summary>
    /// Registers the TenCard pool with 20 preloaded instances; Setup and Reset both use this pool.
    /// </summary>
    void Awake()
    {
        gameObject.transform.localPosition = new Vector3(-380f, 0f, 200f);
        Breed.Instance().Create("TenCard", CardPrefabs);
        Breed.Instance().Get("TenCard").Preload(20, gameObject);
    }
    /// <summary>
    /// 抽10张卡  开始
    /// </summary>
    public void Setup(List<HeroConfig> configs)
    {
        // Null entries are dropped, so the card count equals the number of non-null configs.
        HeroConfig[] heroConfigs = configs.Where(x => { return x != null; }).ToArray();
        ///抽卡 
        foreach (var config in heroConfigs)
        {
            // Every card starts off to the right at (900, 0, 300) under this grid, then CardSort
            // tweens it into place.
            GameObject itemCard = Breed.Instance().Get("TenCard").Spawn(new Vector3(900, 0, 300), Quaternion.identity, gameObject.transform, true);
            itemCard.transform.localScale = Vector3.one;
            CardListOb.Add(itemCard);
            itemCard.GetComponent<CardAnimaControl>().Setup(config);
        }
        StartCoroutine(AnimationGo());
    }
    /// <summary>
    /// 卡片动画
    /// </summary>
    /// <returns></returns>
    IEnumerator AnimationGo()
    {
        // The previous music volume is kept in the static MusicVolume before muting.
        MusicVolume = AudioTool.musicVolume;
        AudioTool.musicVolume = 0;
        yield return new WaitForSeconds(1.5f);
        CardSort();
        // Checks every 0.2 seconds; with zero cards the count already matches and the loop exits
        // at once.
        while (true)
        {
            if (_myCount >= CardListOb.Count)
            {
                break;
            }
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(1f);
        SelectRever();
    }
    /// <summary>
    /// 卡片排序位置
    /// </summary>
    void CardSort()
    {
        // The first row holds Count / 2 cards at y 400, the rest go at y -200, with x = 40 + slot
        // * (2000 / row size) in integer division. For 10 cards both rows have 5 at spacing 400, x
        // 40 to 1640; for 11 the second row has 6 at spacing 333.
        for (int i = 0; i < CardListOb.Count / 2; i++)
        {
            // Copy of i for the callback; without it every callback would see the loop variable's
            // final value.
            int j = i;
            LeanTween.moveLocal(CardListOb[i], new Vector3(40 + j * (2000 / (CardListOb.Count / 2)), 400, 300), 0.6f).setDelay(0.1f * i).setOnComplete(() =>
            {
                CardListOb[j].GetComponent<CardAnimaControl>().StartRot(CellWidth, AnimatCamera);
                AudioTool.PlaySound("Chouka2.mp3");
                _myCount++;
            });
        }
        for (int i = CardListOb.Count / 2; i < CardListOb.Count; i++)
        {
            int j = i;
            LeanTween.moveLocal(CardListOb[i], new Vector3(40 + (i - CardListOb.Count / 2) * (2000 / (CardListOb.Count - CardListOb.Count / 2)), -200, 300), 0.6f).setDelay(0.1f * i).setOnComplete(() =>
            {
                CardListOb[j].GetComponent<CardAnimaControl>().StartRot(CellWidth, AnimatCamera);
                AudioTool.PlaySound("Chouka2.mp3");
                _myCount++;
            });
        }
    }
    void OnDisable()
    {
        Reset();
    }
    /// <summary>
    /// 选择一张卡片
    /// </summary>
    public void SelectOne(GameObject o)
    {
        // Disables every other card's collider so only the chosen one still takes clicks.
        foreach (var card in CardListOb)
        {
            if (card == o)
            {
                continue;
            }
            card.collider.enabled = false;
        }
    }
    /// <summary>
    /// 选择0张卡片
    /// </summary>
    public void SelectNull()
    {
        foreach (var card in CardListOb)
        {
            card.collider.enabled = false;
        }
    }
    public void SelectRever()
    {
        // Only tweens on the grid object itself, such as a mask fade, are cancelled; card move
        // tweens run on the cards.
        LeanTween.cancel(gameObject);
        Button1.SetActive(true);
        Button2.SetActive(true);
    }
    /// <summary>
    /// 重置卡片
    /// </summary>
    public void Reset()
    {
        StopAllCoroutines();

        // Null entries are skipped and each remaining card goes back to the TenCard pool.
        foreach (var go in CardListOb.Where(x => { return x != null; }).ToList())
        {
            // Move tweens still running on the card are stopped so their callbacks do not count it later.
            LeanTween.cancel(go);
            Breed.Instance().Get("TenCard").Unspawn(go);
        }

        // The counter goes back to zero for the next round, whether or not every tween finished.
        _myCount = 0;
        CardListOb.Clear();
        Mask.alpha = 0;
    }
    public void ResetBtn()
    {
        if (Button1 != null)
            Button1.SetActive(false);
        if (Button2 != null)
            Button2.SetActive(false);
    }
    /// <summary>
    /// Flips the cards one at a time, 0.3 seconds apart, then waits 1.5 seconds and shows the
    /// buttons.
    /// </summary>
    IEnumerator StartAnimat()
    {
        int i = 0;
        while (i < CardListOb.Count)
        {
            yield return new WaitForSeconds(0.2f);
            CardListOb[i].GetComponent<CardAnimaControl>().StartRot(CellWidth,AnimatCamera);
            yield return new WaitForSeconds(.1f);
            i++;
        }
        yield return new WaitForSeconds(1.5f);
        SelectRever();
    }
    public void MaskOn()
    {
        // Cancelling first keeps an unfinished fade from fighting the new one over Mask.alpha;
        // this one fades in over 0.6 seconds.
        LeanTween.cancel(base.gameObject);
        LeanTween.value(base.gameObject, Vlaue, 0f, 1f, 0.6f);
    }
    void Vlaue(float val)
    {
        Mask.alpha = val;
    }
    public void MaskOff()
    {
        LeanTween.cancel(base.gameObject);
        LeanTween.value(base.gameObject, Vlaue, 1, 0, 1f);
    }
    public void Clear()
    {
        Reset();
        foreach (var card in CardListOb)
        {
            card.GetComponent<CardAnimaControl>().Clear();
        }
    }
}
