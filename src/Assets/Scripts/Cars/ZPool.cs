/*
 * Reuses copies of prefabs kept by name in static maps that all pools share. Link stores a prefab.
 * Create either reactivates a parked copy under the parent or instantiates a new one tagged with
 * that name. Release hides a copy and parks it again. A name must be linked before Create has to
 * instantiate a copy for it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZPool : BaseMonoBehaviour
{
    private static readonly Dictionary<string, GameObject> links = new Dictionary<string, GameObject>();
    private static readonly Dictionary<string, Stack<ZPool>> pools = new Dictionary<string, Stack<ZPool>>();

    private string linkName;

    public Transform Transform => CachedTransform;

    public T Get<T>() => GetComponent<T>();

    public static string Link(GameObject link)
    {
        links[link.name] = link;
        return link.name;
    }

    public static ZPool Create(string linkName, Transform parent)
    {
        var pool = Pool(linkName);
        while (pool.Count > 0)
        {
            var item = pool.Pop();
            // Copies destroyed while parked compare equal to null and are dropped.
            if (item == null)
                continue;
            item.Transform.SetParent(parent, false);
            item.gameObject.SetActive(true);
            return item;
        }

        var created = Instantiate(links[linkName], parent).AddComponent<ZPool>();
        created.linkName = linkName;
        return created;
    }

    public void Release()
    {
        gameObject.SetActive(false);
        Pool(linkName).Push(this);
    }

    private static Stack<ZPool> Pool(string linkName)
    {
        if (!pools.TryGetValue(linkName, out var pool))
            pools[linkName] = pool = new Stack<ZPool>();
        return pool;
    }
}
