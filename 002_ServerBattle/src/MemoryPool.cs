/*
 * Keeps a reusable set of T components, each on its own GameObject under a shared root, and tracks
 * which ones are handed out. Create sets the root and build type, destroys any earlier objects and
 * fills the table. NewItem reuses a free entry or grows the table by five. RemoveItem marks an
 * entry free again. Enumeration yields only the entries currently handed out.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class MemoryPool<T> : IEnumerable where T : Component, IPoolObject
{
    /// <summary>
    /// One table slot: the component and whether it is currently handed out.
    /// </summary>
    private class PoolObject
    {
        public bool active;
        public T t;
    }

    private Transform m_root;
    private string m_type = string.Empty;
    private int m_growth_count = 5;
    private List<PoolObject> table = new List<PoolObject>();

    public MemoryPool() { }

    public IEnumerator GetEnumerator()
    {
        int counnt = table.Count;
        for (int i = 0; i < counnt; i++)
        {
            PoolObject po = table[i];
            if (po.active)
                yield return po.t;
        }
    }
    public bool NewAble()
    {
        int counnt = table.Count;
        for (int i = 0; i < counnt; i++)
        {
            PoolObject po = table[i];
            if (po.active == false)
                return true;
        }
        return false;
    }

    public string GetTypeString()
    {
        return this.m_type; 
    }

    public void Create(Transform root, string type, int count)
    {
        m_root = root;
        m_type = type;
        Dispose();

        for (int i = 0; i < count; i++)
        {
            PoolObject po = CreatePoolObject();
            table.Add(po);
        }
    }

    /// <summary>
    /// Appends count new inactive entries and returns the first of them; with 10 entries and count
    /// 5 it adds indexes 10 to 14 and returns table[10].
    /// </summary>
    private PoolObject Expand(int count)
    {
        int mark = table.Count;
        for (int i = 0; i < count; i++)
        {
            PoolObject po = CreatePoolObject();
            table.Add(po);
        }
        return table[mark];
    }

    /// <summary>
    /// Builds one inactive entry; m_type and m_root must already be set, because Build and the
    /// parenting read them.
    /// </summary>
    private PoolObject CreatePoolObject()
    {
        PoolObject po = new PoolObject();
        po.active = false;
        GameObject go = new GameObject();
        go.layer = LayerMask.NameToLayer("Character");
        po.t = go.AddComponent<T>();
        po.t.Build(m_type);   
        go.transform.parent = m_root;
        go.transform.localPosition = Vector3.zero;        
        return po;
    }
    /// <summary>
    /// Scans in table order, so the lowest-index free entry is reused before the table grows.
    /// </summary>
    public T NewItem()
    {
        PoolObject po = null;
        int counnt = table.Count;
        for (int i = 0; i < counnt; i++)
        {
            PoolObject p = table[i];
            if (p.active == false)
            {
                p.active = true;
                p.t.Activate();
                po = p;
                break;
            }
        }
        if (po == null)
        {
            po = Expand(m_growth_count);
            po.active = true;
            po.t.Activate();
        }
        return po.t;
    }
    public void RemoveItem(T poolObject)
    {
        // The cast makes this use Unity's equality, so an already destroyed component also counts
        // as null.
        if ((UnityEngine.Object)poolObject == null)
            return;
        poolObject.Deactivate();
        bool find = false;
        int count = table.Count;
        for (int i = 0; i < count; i++)
        {
            PoolObject po = table[i];
            if (po.t == poolObject)
            {
                po.active = false;
                find = true;
                break;
            }
        }
        // A component that is not found in this table is destroyed rather than kept.
        if (find == false)
            UnityEngine.Object.Destroy(poolObject.gameObject);
    }
    private void Dispose()
    {
        int count = table.Count;
        for (int i = 0; i < count; i++)
        {
            PoolObject po = table[i];
            UnityEngine.Object.Destroy(po.t.gameObject);
        }
        table.Clear();
    }
}
