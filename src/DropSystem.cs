/*
 * Spawns drop-card animations from a pooled prefab and collects card image names. Setup must run
 * first: it registers PreDropCard with Breed under "DropCard" and preloads three instances. Drop
 * spawns one under Team at a transform's position and starts its DropCard animation, and OnDisable
 * clears the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropSystem : MonoBehaviour
{
    public Transform Team;
    public GameObject PreDropCard;
    public List<string> Card = new List<string>();
    private BreedPool DropPool;
    /// <summary>
    /// 设置创建卡牌初始化
    /// </summary>
    public void Setup()
    {
        Breed.Instance().Create("DropCard", PreDropCard);
        DropPool = Breed.Instance().Get("DropCard");
        DropPool.Preload(3, gameObject);
    }

    public void Drop(Transform tr)
    {
        // Drop looks the pool up in Breed by name instead of using DropPool, so it depends on the
        // "DropCard" pool having been created.
        GameObject obj = Breed.Instance().Get("DropCard").Spawn(tr.position, Quaternion.Euler(Vector3.zero), Team, false);
        // The card starts its flight at the given transform.
        obj.GetComponent<DropCard>().Setup(tr.gameObject);
        obj.GetComponent<DropCard>().Animation();
    }

    void OnDisable()
    {
        if (DropPool != null)
        {
            DropPool.Clear();
        }
    }

    /// <summary>
    /// 添加掉落卡牌，id为卡牌id，quality为品质
    /// </summary>
    public void AddDropCard(string id, int quality, int lv, string name)
    {
        // For example, id "1001" with quality 5 gives tier "3" and "C10013"; a quality outside 0–9
        // gives just "C1001".
        string imageName = "C" + id + DataSource.GetImageInfo(quality);
        Card.Add(imageName);
    }
}
