/*
 * Keeps one static id-to-value dictionary for each type argument T, shared by every caller using
 * that T; the lists it returns are new copies of the current keys or values.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// MetaData 类有点类似字典数据集合类型，只是不保持实体的引用。
/// 配合数据表保存一批复杂的数据，提供注册数据，查询数据，查询关键字的批量数据等功能。
/// </summary>
public class MetaData<T>
{
    private static Dictionary<string, T> datas = new Dictionary<string, T>();

    internal static void Clear()
    {
        datas.Clear();
    }
    internal static void Removedata(string id,T t)
    {
        datas.Remove(id);
    }
    /// <summary>
    /// Removing first makes a repeated id replace its value instead of throwing.
    /// </summary>
    internal static void AddMetadata(string id, T t)
    {
        datas.Remove(id);
        datas.Add(id, t);
    }
    /// <summary>
    /// A missing id yields default(T), which is null for reference types.
    /// </summary>
    internal static T GetMetadata(string id)
    {
        T t;
        if (datas.TryGetValue(id, out t))
        {
            return t;
        }
        return default(T);
    }

    internal static List<T> GetList()
    {
        return datas.Values.ToList();
    }

    internal static List<string> GetIds()
    {
        return datas.Keys.ToList();
    }
}
