/*
 * Keeps one shared list of named BreedPool objects; Create adds a pool, and Get finds one by name.
 * Instance creates the single Breed on first use. Names are not checked, so several pools can
 * share one name; Get returns the first match and Remove clears and drops every match.
 */
using UnityEngine;
using System.Collections;

public class Breed
{
    public static Breed instance = null;

    public static Breed Instance()
    {
        if (instance == null)
        {
            instance = new Breed();
        }
        return instance;
    }

    private ArrayList pools = new ArrayList();

    //生成预设pool
    public BreedPool Create(string name, GameObject obj)
    {
        BreedPool pool = new BreedPool(name, obj);
        pools.Add(pool);
        return pool;
    }

    //根据名称移除预设pool
    public void Remove(string name)
    {
        for (int i = 0; i < pools.Count; i++)
        {
            BreedPool p = pools[i] as BreedPool;
            if (p.name == name)
            {
                p.Clear();
                pools.RemoveAt(i);
                // Steps back after RemoveAt so the entry that slid into index i is checked too;
                // with "a","a","b", both "a" pools go.
                i--;
            }
        }
    }

    //移除全部
    public void RemoveAll()
    {
        for (int i = 0; i < pools.Count; i++)
        {
            BreedPool p = pools[i] as BreedPool;
            if (p == null)
            {
                continue;
            }
            else
            {
                // Remove shifts later entries down, so i-- makes the loop look at index i again;
                // null entries are skipped and stay.
                Remove(p.name);
                i--;
            }
        }
    }

    //那种情况下移除全部
    public void RemoveAllExcept(string name)
    {
        for (int i = 0; i < pools.Count; i++)
        {
            BreedPool p = pools[i] as BreedPool;
            if (p == null)
            {
                continue;
            }
            else
            {
                if (p.name == name)
                {
                    continue;
                }
                else
                {
                    // Same step-back as RemoveAll, while pools named name are kept.
                    Remove(p.name);
                    i--;
                }
            }
        }
    }

    //根据名称获取预设pool
    public BreedPool Get(string name)
    {
        for (int i = 0; i < pools.Count; i++)
        {
            if ((pools[i] as BreedPool).name == name)
            {
                return pools[i] as BreedPool;
            }
         }
        return null;
    }
}
