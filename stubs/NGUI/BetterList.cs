// Stands for NGUI's BetterList<T>: a growable list (Add, Remove, indexer, size) with Sort by a
// comparison.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
    public delegate int CompareFunc(T left, T right);

    private readonly List<T> items = new List<T>();

    public int size
    {
        get { return items.Count; }
    }

    public T this[int i]
    {
        get { return items[i]; }
        set { items[i] = value; }
    }

    public void Add(T item)
    {
        items.Add(item);
    }

    public bool Remove(T item)
    {
        return items.Remove(item);
    }

    /// <summary>
    /// Sorts in place; items that compare equal keep their order.
    /// </summary>
    public void Sort(CompareFunc comparer)
    {
        List<KeyValuePair<int, T>> indexed = new List<KeyValuePair<int, T>>();
        for (int i = 0; i < items.Count; i++)
        {
            indexed.Add(new KeyValuePair<int, T>(i, items[i]));
        }
        indexed.Sort((a, b) =>
        {
            int c = comparer(a.Value, b.Value);
            return c != 0 ? c : a.Key.CompareTo(b.Key);
        });
        for (int i = 0; i < items.Count; i++)
        {
            items[i] = indexed[i].Value;
        }
    }

    public IEnumerator<T> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return items.GetEnumerator();
    }
}
