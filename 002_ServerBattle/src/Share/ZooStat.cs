/*
 * Wraps a string-to-int dictionary as a stat table in which a missing key reads as 0. Two tables
 * can be added or subtracted key by key into a new one. Many collection members pass straight
 * through to the inner dictionary.
 */
using System.Collections;
using System.Collections.Generic;

namespace Share{
public class ZooStat :IEnumerable , IDictionary<string, int>, ICollection<KeyValuePair<string, int>>, IEnumerable<KeyValuePair<string, int>>
{
  Dictionary<string,int> internalDict;

  public ZooStat() {
    internalDict = new Dictionary<string, int>();
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return internalDict.GetEnumerator();
  }

    public void Add( string key, int value )
    {
        // The inner Dictionary.Add throws on a duplicate key; the indexer overwrites instead.
        internalDict.Add( key, value );
    }

    public bool ContainsKey( string key )
    {
        return internalDict.ContainsKey( key );
    }

    public ICollection<string> Keys
    {
        get { return internalDict.Keys; }
    }

    public bool Remove( string key )
    {
        return internalDict.Remove( key );
    }

    public bool TryGetValue( string key, out int value )
    {
        return internalDict.TryGetValue( key, out value );
    }

    public ICollection<int> Values
    {
        get { return internalDict.Values; }
    }

    public int this[string key]
    {
        // Reading an absent key returns 0 without adding it.
        get
        {
            int val = 0;
            if( internalDict.TryGetValue( key, out val ) )
                return val;
            else
                return 0;
        }
        // Writing adds the key or overwrites its value.
        set
        {
            internalDict[key] = value;
        }
    }

    public void Add( KeyValuePair<string, int> item )
    {
        internalDict.Add( item.Key, item.Value );
    }

    public void Clear()
    {
        internalDict.Clear();
    }

    public bool Contains( KeyValuePair<string, int> item )
    {
        int val;
        // True only when the key exists and holds exactly that value.
        return internalDict.TryGetValue( item.Key, out val ) && val == item.Value;
    }

    public void CopyTo( KeyValuePair<string, int>[] array, int arrayIndex )
    {
    }

    public int Count
    {
        get { return internalDict.Count; }
    }

    public bool IsReadOnly
    {
        get { return false; }
    }

    public bool Remove( KeyValuePair<string, int> item )
    {
        return false;
    }

    public IEnumerator<KeyValuePair<string, int>> GetEnumerator()
    {
        return internalDict.GetEnumerator();
    }

    public static ZooStat operator +( ZooStat c1, ZooStat c2 )
    {
        // Copies c1's pairs into a new table and adds c2's values on top, so neither operand
        // changes and a key only in c2 keeps its value. {atk:5} + {atk:2, def:3} gives {atk:7,
        // def:3}.
        ZooStat ret = new ZooStat();
        ZALVEROUtil.ForEach( c1, s => ret[s.Key] = s.Value );
        ZALVEROUtil.ForEach( c2, s =>
        {
            if( ret.ContainsKey( s.Key ) )
                ret[s.Key] = ret[s.Key] + s.Value;
            else
                ret[s.Key] = s.Value;
        } );
        return ret;
    }
    public static ZooStat operator -( ZooStat c1, ZooStat c2 )
    {
        // Works like +, but c2's values are subtracted, so keys only in c2 come out negative.
        // {atk:5} - {atk:2, def:3} gives {atk:3, def:-3}.
        ZooStat ret = new ZooStat();
        ZALVEROUtil.ForEach( c1, s => ret[s.Key] = s.Value );
        ZALVEROUtil.ForEach( c2, s =>
        {
            if( ret.ContainsKey( s.Key ) )
                ret[s.Key] = ret[s.Key] - s.Value;
            else
                ret[s.Key] = -s.Value;
        } );
        return ret;
    }
}
}
