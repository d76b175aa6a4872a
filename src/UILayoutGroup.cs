/*
 * Base container that keeps a Unity LayoutGroup's children in step with an ordered list of row
 * scripts. A row is made in one of two ways: by instantiating a prefab chosen by itemPrefabIndex,
 * or by popping one from the game pool by that prefab's name. Both paths reparent the object under
 * the layout group, reset its scale and local z, set the payload's parent, call the row's
 * initialize, and append the row to the list. setChild, removeChild and removeItem change the list
 * and then call sort, which rewrites sibling indices from list positions so the on-screen order
 * matches the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NLib;
using DG.Tweening;
using Console = NLib.Console;

public class UILayoutGroup : MonoBehaviour, IDisposable
{
    /// <summary>
    /// Its transform is the parent of every row, and initialize only asserts that it is assigned.
    /// </summary>
    [SerializeField] protected LayoutGroup m_layoutGroup = null;
    /// <summary>
    /// The payload's itemPrefabIndex indexes this list. Pooled rows are looked up by the chosen
    /// prefab's name.
    /// </summary>
    [SerializeField] private List<GameObject> m_itemPrefabs = new List<GameObject>();

    protected List<UILayoutGroupItem> m_items = new List<UILayoutGroupItem>();

    protected int itemCount => m_items.Count;
    protected int itemPrefabCount => m_itemPrefabs.Count;

    public virtual void initialize(UILayoutGroupCreateData createData)
    {
        Console.assert(m_layoutGroup != null);
    }

    public List<UILayoutGroupItem>.Enumerator getEnumerator() => m_items.GetEnumerator();

    public T addPoolItem<T>(UILayoutGroupItemCreateData createData) where T : UILayoutGroupItem
    {
        Console.assert(createData.itemPrefabIndex < m_itemPrefabs.Count, "ItemPrefabIndex {0}", createData.itemPrefabIndex);
        Console.assert(createData != null);

        // If the pool has nothing for that name, null is returned and the list is unchanged.
        var pool = MonoSingleton<GamePoolManager>.instance.pop<T>(m_itemPrefabs[createData.itemPrefabIndex].name);
        if(pool != null)
        {
            pool.transform.SetParent(m_layoutGroup.transform);
            // Reparenting can carry over a scale and depth from the object's previous place, so
            // both are reset before layout.
            pool.transform.localScale = Vector3.one;
            var pos = pool.transform.localPosition;
            pos.z = 0;
            pool.transform.localPosition = pos;
            pool.transform.SetSiblingIndex(m_items.Count + 1);
            createData.parent = this;
            // This flag makes the row's Dispose hand it back to the pool instead of destroying the
            // GameObject.
            createData.isPoolObject = true;
            pool.initialize(createData);
            m_items.Add(pool);
            return pool;
        }
        return null;
    }

    public T addItem<T>(UILayoutGroupItemCreateData createData) where T : UILayoutGroupItem
    {
        Console.assert(createData.itemPrefabIndex < m_itemPrefabs.Count, "ItemPrefabIndex {0}", createData.itemPrefabIndex);
        // The new instance is not marked as a pool object, so a later removeItem destroys it.
        var item = Instantiate(m_itemPrefabs[createData.itemPrefabIndex]);
        return addItem<T>(item, createData);
    }

    /// <summary>
    /// Takes an existing GameObject, which must carry a component of type T. The component's
    /// initialize runs before the row joins the list.
    /// </summary>
    public T addItem<T>(GameObject item, UILayoutGroupItemCreateData createData) where T : UILayoutGroupItem
    {
        Console.assert(createData != null);
        
        item.transform.SetParent(m_layoutGroup.transform);
        item.transform.localScale = Vector3.one;

        var pos = item.transform.localPosition;
        pos.z = 0;
        item.transform.localPosition = pos;
        // Places the row after the rows already in the list, before it is appended to the list.
        item.transform.SetSiblingIndex(m_items.Count + 1);

        createData.parent = this;
        var itemScript = item.GetComponent<T>();
        Console.assert(itemScript != null);
        itemScript.initialize(createData);
        m_items.Add(itemScript);
        return itemScript;
    }
    
    public int getIndex(UILayoutGroupItem item)
    {
        for(int i = 0; i < m_items.Count; ++i)
        {
            if (m_items[i] == item)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// A negative index appends the row. Otherwise the row is inserted at that list position; for
    /// example, index 0 puts it first and shifts the rest down by one. An index above the count
    /// makes List.Insert throw.
    /// </summary>
    public void setChild(UILayoutGroupItem item, int index = -1)
    {
        if(item == null)
        {
            return;
        }
        // The list is not checked for the row first, so passing a row that is already present adds
        // it a second time.
        item.transform.SetParent(m_layoutGroup.transform);
        if(index <  0)
        {
            item.transform.SetSiblingIndex(m_items.Count);
            m_items.Add(item);
        }
        else
        {
            item.transform.SetSiblingIndex(index);
            m_items.Insert(index, item);
        }
        sort();
    }
    
    /// <summary>
    /// Detaches the row from the hierarchy without disposing it, so the caller can reparent it, for
    /// example with setChild. Returns false for null or for a row that is not in the list.
    /// </summary>
    public bool removeChild(UILayoutGroupItem item)
    {
        if(null == item)
        {
            return false;
        }

        if (m_items.Remove(item))
        {
            item.transform.SetParent(null);
            sort();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets each row's sibling index to its list position. For example, after the second of three
    /// rows is removed, the third moves from index 2 to 1.
    /// </summary>
    protected void sort()
    {
        for (int i = 0; i < m_items.Count; ++i)
        {
            m_items[i].transform.SetSiblingIndex(i);
        }
    }

    /// <summary>
    /// Unlike removeChild, this disposes the row, which returns it to the pool or destroys it
    /// depending on how it was added.
    /// </summary>
    public virtual bool removeItem(UILayoutGroupItem item)
    {
        if (null == item)
        {
            return false;
        }

        if (m_items.Remove(item))
        {
            item.Dispose();
            sort();
            return true;
        }
        return false;
    }

    public virtual void removeAll()
    {
        // Walks backward because removeItem shrinks the list on each step, and a forward loop
        // would skip every other row.
        for (int i = m_items.Count - 1; 0 <= i; --i)
        {
            removeItem(m_items[i]);
        }
    }

    public Vector2 getItemSize(int itemPrefabIndex)
    {
        // An index outside the prefab list gives Vector2.zero instead of throwing.
        if (itemPrefabIndex < 0 || itemPrefabIndex >= m_itemPrefabs.Count)
        {
            return Vector2.zero;
        }
        return m_itemPrefabs[itemPrefabIndex].GetComponent<RectTransform>().sizeDelta;
    }

    public virtual void refresh()
    {
        for (int i = 0; i < m_items.Count; ++i)
        {
            m_items[i].refresh();
        }
    }

    /// <summary>
    /// These four methods pass straight through to the LayoutGroup, so callers can run a layout
    /// pass on demand.
    /// </summary>
    public void setLayoutHorizontal()
    {
        m_layoutGroup.SetLayoutHorizontal();
    }
    
    public void setLayoutVertical()
    {
        m_layoutGroup.SetLayoutVertical();
    }

    public void calculateLayoutInputHorizontal()
    {
        m_layoutGroup.CalculateLayoutInputHorizontal();
    }

    public void calculateLayoutInputVertical()
    {
        m_layoutGroup.CalculateLayoutInputVertical();
    }

    // *---@ IDisposable @---*
    public void Dispose()
    {
        Dispose(true);
    }
    
    /// <summary>
    /// Disposes each row and then empties the list; the group's own GameObject is left in place.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if(disposing)
        {            
            m_items.ForEach(x => x.Dispose());
            m_items.Clear();
        }
    }
};

// CreateData
public class UILayoutGroupItemCreateData
{
    /// <summary>
    /// Filled in by the group when the row is added, so callers need not set it.
    /// </summary>
    public UILayoutGroup parent;
    /// <summary>
    /// Must be below the group's prefab count; addItem and addPoolItem assert this.
    /// </summary>
    public int itemPrefabIndex;
    /// <summary>
    /// Set only by addPoolItem, and it decides whether the row's Dispose pools the row or destroys
    /// it.
    /// </summary>
    public bool isPoolObject;
}
