using System.Collections.Generic;
using NLib;

/// <summary>
/// Pools prefabs by name: a Resources path (ePool), or the bare name of a layout group's item prefab,
/// which sits in the item folder. pop reuses an object given back by Dispose or instantiates the
/// prefab; objects given back wait inactive under the manager, which lives across scenes.
/// </summary>
public class GamePoolManager : MonoSingleton<GamePoolManager>
{
    private const string ItemFolder = "UI/Item/";

    private Dictionary<string, Stack<BasePool>> m_pools = new Dictionary<string, Stack<BasePool>>();

    /// <summary>
    /// Returns the object active and without a parent, or null when the prefab has no T.
    /// </summary>
    public T pop<T>(string name) where T : GameBasePool
    {
        Stack<BasePool> pool;
        if (false == m_pools.TryGetValue(name, out pool))
        {
            pool = new Stack<BasePool>();
            m_pools.Add(name, pool);
        }

        // An object destroyed while it waited compares equal to null and is dropped.
        BasePool item = null;
        while (null == item && 0 < pool.Count)
        {
            item = pool.Pop();
        }

        if (null == item)
        {
            item = MonoSingleton<ResourceManager>.instance.instantiate<T>(name.Contains("/") ? name : ItemFolder + name, null);
            if (null == item)
            {
                return null;
            }
            item.returnToPool = (x) =>
            {
                x.transform.SetParent(transform, false);
                pool.Push(x);
            };
        }

        item.transform.SetParent(null, false);
        item.gameObject.SetActive(true);
        return item as T;
    }
}
