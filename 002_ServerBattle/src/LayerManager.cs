/*
 * Keeps one saved layer per panel type. Storing a type twice throws from Dictionary.Add, and
 * recovering returns the layer once and removes it, or returns -1 when nothing is stored.
 */
using UnityEngine;

using System.Collections.Generic;

public static class LayerManager   
{
    static Dictionary<System.Type, int> mStoreLayerList = new Dictionary<System.Type, int>();
    public static void StorePanelLayer(System.Type key,int layer)
    {
        mStoreLayerList.Add(key,layer);
    }
    public static int RecoverPanelLayer(System.Type key)
    {
        int mLayer = -1;
        if (!mStoreLayerList.ContainsKey(key))
        {
            return -1;
        }
         mLayer = mStoreLayerList[key];
         mStoreLayerList.Remove(key);
         return mLayer;      
        
    }
}
