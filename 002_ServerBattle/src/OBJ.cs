/*
 * Loads a prefab through ResManager.ResLoad, instantiates it and optionally parents it. Returns
 * null when loading fails.
 */
using UnityEngine;

/// <summary>
/// 作用是获得资源对应的GameObject资源类型
/// </summary>

public static class OBJ
{
    //创建固定路径的GameObject对象
    public static GameObject CreateObject(string path, Transform parent = null, bool isResetTransform = false)
    {
        Object ori = Singleton<ResManager>.inst.ResLoad(path, typeof(GameObject));
        if (ori != null)
        {
            GameObject obj = Object.Instantiate(ori) as GameObject;
            if (parent != null && obj != null)
            {
                // Setting transform.parent keeps the world pose, so isResetTransform is needed to
                // put the object at the parent's origin with unit scale. Without a parent, no
                // reset happens.
                obj.transform.parent = parent;
                if (isResetTransform)
                {
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localRotation = Quaternion.identity;
                    obj.transform.localScale = Vector3.one;
                }
            }
            return obj;
        }

        return null;
    }
}
