/*
 * Base row script. initialize stores the owning group and the pool flag from the payload, and
 * onClick and refresh are empty hooks for subclasses. Dispose sends pooled rows back through the
 * base pool Dispose and destroys every other row's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UILayoutGroupItem : GameBasePool
{
    protected UILayoutGroup m_parent = null;
    private bool m_isPoolObject = false;

    public virtual void initialize(UILayoutGroupItemCreateData createData)
    {
        if(createData != null)
        {
            m_parent = createData.parent;
            m_isPoolObject = createData.isPoolObject;
        }
    }

    public virtual void onClick()
    {
    }
    
    public virtual void refresh()
    {

    }

    // IDisposable
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_isPoolObject)
            {
                base.Dispose(disposing);
            }
            else
            {
                GameObject.Destroy(gameObject);
            }
        }
    }
};
