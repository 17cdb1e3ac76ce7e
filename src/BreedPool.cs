using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One named pool of Breed: copies of one prefab, hidden while free. Spawn takes a free copy or
/// makes a new one; Unspawn hides it again. Clear destroys the copies but keeps the prefab, so the
/// pool stays usable while Breed still lists it.
/// </summary>
public class BreedPool
{
    public string name;

    private GameObject _prefab;
    private List<GameObject> _all = new List<GameObject>();
    private List<GameObject> _free = new List<GameObject>();
    // New copies go under the parent, and take the scale, of the last Preload.
    private GameObject _parent;
    private bool _hasScale;
    private Vector3 _scale;

    public BreedPool(string name, GameObject prefab)
    {
        this.name = name;
        _prefab = prefab;
    }

    public GameObject Spawn(Vector3 pos, Quaternion rot)
    {
        GameObject go = Take();
        go.transform.position = pos;
        go.transform.rotation = rot;
        go.SetActive(true);
        return go;
    }

    public GameObject Spawn(Vector3 pos, Quaternion rot, Transform parent)
    {
        return Spawn(pos, rot, parent, false);
    }

    /// <summary>
    /// A null parent leaves the copy at the top of the scene. With local set, pos and rot are taken
    /// in the parent's space.
    /// </summary>
    public GameObject Spawn(Vector3 pos, Quaternion rot, Transform parent, bool local)
    {
        GameObject go = Take();
        go.transform.parent = parent;
        if (local)
        {
            go.transform.localPosition = pos;
            go.transform.localRotation = rot;
        }
        else
        {
            go.transform.position = pos;
            go.transform.rotation = rot;
        }
        go.SetActive(true);
        return go;
    }

    public IEnumerable<GameObject> Preload(int count, GameObject parent)
    {
        _parent = parent;
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject go = Make();
            go.SetActive(false);
            _free.Add(go);
            list.Add(go);
        }
        return list;
    }

    public IEnumerable<GameObject> Preload(int count, GameObject parent, Vector3 scale)
    {
        _hasScale = true;
        _scale = scale;
        return Preload(count, parent);
    }

    public void Unspawn(GameObject go)
    {
        go.SetActive(false);
        if (!_free.Contains(go))
        {
            _free.Add(go);
        }
    }

    public void UnspawnAll()
    {
        foreach (GameObject go in _all)
        {
            if (go != null)
            {
                Unspawn(go);
            }
        }
    }

    public void Clear()
    {
        foreach (GameObject go in _all)
        {
            if (go != null)
            {
                Object.Destroy(go);
            }
        }
        _all.Clear();
        _free.Clear();
    }

    /// <summary>
    /// Copies destroyed from outside (with their scene) are dropped on the way.
    /// </summary>
    private GameObject Take()
    {
        while (_free.Count > 0)
        {
            GameObject go = _free[_free.Count - 1];
            _free.RemoveAt(_free.Count - 1);
            if (go != null)
            {
                return go;
            }
            _all.Remove(go);
        }
        return Make();
    }

    private GameObject Make()
    {
        GameObject go = (GameObject)Object.Instantiate(_prefab);
        if (_parent != null)
        {
            go.transform.parent = _parent.transform;
        }
        if (_hasScale)
        {
            go.transform.localScale = _scale;
        }
        _all.Add(go);
        return go;
    }
}
