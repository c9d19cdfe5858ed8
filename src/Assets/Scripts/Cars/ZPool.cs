using System.Collections.Generic;
using UnityEngine;

public class ZPool : BaseMonoBehaviour
{
    private static readonly Dictionary<string, GameObject> links = new Dictionary<string, GameObject>();
    private static readonly Dictionary<string, Stack<ZPool>> pools = new Dictionary<string, Stack<ZPool>>();

    private string str;

    public Transform Transform => CachedTransform;

    public T Get<T>() => GetComponent<T>();

    public static string Link(GameObject link)
    {
        links[link.name] = link;
        return link.name;
    }

    public static ZPool Create(string str, Transform parent)
    {
        var pool = Pool(str);
        while (pool.Count > 0)
        {
            var item = pool.Pop();
            if (item == null)
                continue;
            item.Transform.SetParent(parent, false);
            item.gameObject.SetActive(true);
            return item;
        }

        var created = Instantiate(links[str], parent).AddComponent<ZPool>();
        created.str = str;
        return created;
    }

    public void Release()
    {
        gameObject.SetActive(false);
        Pool(str).Push(this);
    }

    private static Stack<ZPool> Pool(string str)
    {
        if (!pools.TryGetValue(str, out var pool))
            pools[str] = pool = new Stack<ZPool>();
        return pool;
    }
}
