/*
 * Reads an XML scene-resource description into in-memory tables and later starts background
 * loading for one scene. Parse must run before StartPreload; it fills both the named base sets and
 * the per-scene entries from the same document. StartPreload picks a scene by the public ZoneID or
 * by name, loads that scene's base sets and then its own list, and resets ZoneID to -1 afterwards.
 * Items with a preloadAmount go into pool tables, which are stored, but only the plain Preload
 * lists are passed on for loading.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class PreloadManager
{
    /// <summary>
    /// Base sets keyed by name; a scene's Base string refers to these keys.
    /// </summary>
    private Dictionary<string, PreloadInfo> mBaseList = new Dictionary<string, PreloadInfo>();
    /// <summary>
    /// Scene entries keyed by scene name; Dictionary.Add throws if the XML repeats a name, and the
    /// same holds for base names.
    /// </summary>
    private Dictionary<string, SceneInfo> mSceneResList = new Dictionary<string, SceneInfo>();
    private List<SpawnPoolInfo> mCurPoolList = new List<SpawnPoolInfo>();

	/// <summary>
	/// When not -1, StartPreload selects the scene by zone id instead of by name; StartPreload sets
	/// it back to -1 on every call.
	/// </summary>
	public int ZoneID = -1;
    public bool Loading = false;

    private static PreloadManager mInstance = null;

    public static PreloadManager Inst
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PreloadManager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Base sets are parsed before scenes, and each pass clears its own table first, so a second
    /// Parse replaces the earlier data.
    /// </summary>
    public void Parse(string txt)
    {
        XMLParser parse = new XMLParser();
        XMLNode root = parse.Parse(txt);
        ParseBase(root);
        ParsePreload(root);
    }

    ResInfo GetResInfo(XMLNode node)
    {
        ResInfo res = new ResInfo();
        res.Name = node.GetValue("@name");
        res.Type = node.GetValue("@type");
        res.Path = node.GetValue("@path");
        return res;
    }	

	SpawnInfo GetSpawnInfo(XMLNode node,ResInfo res)
	{
        SpawnInfo data = new SpawnInfo();
        // int.Parse throws if this value is not a number; InSpawnPool only checks that it is
        // non-empty.
        data.PreloadAmount = int.Parse(node.GetValue("@preloadAmount"));
        // Only the exact string "true" counts; any other value, including "True", gives false.
        data.ShowLog = (node.GetValue("@showLog") == "true") ? true : false;
        data.CullDespawned = (node.GetValue("@cullDespawned") == "true") ? true : false;
        // Cull settings are read only when culling is on, so they may be absent otherwise and are
        // then left unset.
        if (data.CullDespawned)
        {
            data.CullAbove = int.Parse(node.GetValue("@cullAbove"));
            data.CullDelay = int.Parse(node.GetValue("@cullDelay"));
            data.CullMaxPerPass = int.Parse(node.GetValue("@cullMaxPerPass"));
        }
        data.Info = res;
		return data;
	}

    bool InSpawnPool(XMLNode item)
    {
        // A non-empty preloadAmount sends the item to a spawn pool instead of the direct load
        // list.
        return item.GetValue("@preloadAmount") != string.Empty;
    }

    void ParseBase(XMLNode root)
    {
        mBaseList.Clear();
        foreach (XMLNode b in root.GetNodeList("SceneResource>0>base"))
        {
            string baseName = b.GetValue("@name");
            PreloadInfo baseInfo = new PreloadInfo();
            // Registered before its items are read, so a base with no item children still exists
            // with empty lists.
            mBaseList.Add(baseName, baseInfo);

            XMLNodeList nodelist = b.GetNodeList("item");
            if (nodelist == null) continue;
            foreach (XMLNode item in nodelist)
            {
                ResInfo res = GetResInfo(item);
                if (!InSpawnPool(item))
                {
                    baseInfo.Preload.Add(res);
                }
                else
                {
                    SpawnInfo spawn = GetSpawnInfo(item, res);
                    // Items sharing a poolName are gathered into one SpawnPoolInfo in document
                    // order.
                    string poolName = item.GetValue("@poolName");
                    if (baseInfo.Pools.ContainsKey(poolName))
                    {
                        baseInfo.Pools[poolName].Spawn.Add(spawn);
                    }
                    else
                    {
                        baseInfo.Pools.Add(poolName, new SpawnPoolInfo());
                        baseInfo.Pools[poolName].Spawn.Add(spawn);
                    }
                }
            }
        }
    }

    void ParsePreload(XMLNode root)
    {
        mSceneResList.Clear();
        foreach (XMLNode b in root.GetNodeList("SceneResource>0>preload"))
        {
            string sceneName = b.GetValue("@name");
            SceneInfo sceneInfo = new SceneInfo();
            mSceneResList.Add(sceneName, sceneInfo);
			// An empty id maps to -1, the value StartPreload treats as no zone chosen, so such
			// scenes can only be found by name.
			string id = b.GetValue ("@id");
			if(id != string.Empty)
			{
				sceneInfo.ZoneID = int.Parse (id);
			}
			else
			{
				sceneInfo.ZoneID = -1;
			}
			// May name several base sets separated by '|'; for example "a|b" makes PreloadBase
			// load set a, then set b.
			sceneInfo.Base = b.GetValue("@base");

			PreloadInfo preloadInfo = sceneInfo.Load;
			XMLNodeList nodelist = b.GetNodeList("item");
			if(nodelist == null) continue;
			foreach (XMLNode item in nodelist)
            {
                ResInfo res = GetResInfo(item);

                if (!InSpawnPool(item))
                {
                    preloadInfo.Preload.Add(res);
                }
                else
                {
                    SpawnInfo spawn = GetSpawnInfo(item, res);
                    string poolName = item.GetValue("@poolName");
                    if (preloadInfo.Pools.ContainsKey(poolName))
                    {
                        preloadInfo.Pools[poolName].Spawn.Add(spawn);
                    }
                    else
                    {
                        preloadInfo.Pools.Add(poolName, new SpawnPoolInfo());
                        preloadInfo.Pools[poolName].Spawn.Add(spawn);
                    }
                }
            }
		}
    }

    public void StartPreload(string sceneName)
    {
		//Clear the pool.
        ClearPool();
		
        mCurPoolList.Clear();
		
		SceneInfo info = null;
		if(ZoneID != -1)
		{
			// Every scene is checked and the last match found is kept; sceneName is ignored on
			// this path.
			foreach(string key in mSceneResList.Keys)
			{
				if(mSceneResList[key].ZoneID == ZoneID)
				{
					info = mSceneResList[key];
				}
			}
		}
		else if (mSceneResList.ContainsKey(sceneName))
		{
			info = mSceneResList[sceneName] as SceneInfo;
		}
		// An unknown name or zone loads nothing, but ZoneID is still reset below.
		if (info != null)
        {
			//Preload Base.
            PreloadBase(info.Base);
			
			//Preload Current scene.
            PreloadRes(info.Load.Preload);
        }
        ZoneID = -1;
    }

    public void ClearPool()
    {
    }

    private void PreloadBase(string str)
    {
        // Empty Base means no base sets; names not present in mBaseList are skipped without error.
        if (str == string.Empty) return;
        string[] baseArray = str.Split('|');
        foreach (string i in baseArray)
        {
            if (mBaseList.ContainsKey(i))
            {
                PreloadRes(mBaseList[i].Preload);
            }
        }
    }

	void PreLoad(List<ResInfo> res)
	{
		//Start to load all the resources in background.
		for(int i = 0;i < res.Count; i++)
		{
			// The asset key is Path joined directly to Name with nothing added, so any separator
			// must already end Path; bundles go through LoadBundle, other known types through
			// ResLoad with the matching Unity type, and unknown types are skipped.
			if(res[i].Type == "bundle")
			{
				Singleton<ResManager>.inst.LoadBundle(res[i].Path+res[i].Name);
			}
			else if(res[i].Type == "prefab")
			{
				Singleton<ResManager>.inst.ResLoad(res[i].Path+res[i].Name,typeof(GameObject));
			}
			else if(res[i].Type == "sound")
			{
				Singleton<ResManager>.inst.ResLoad(res[i].Path+res[i].Name,typeof(AudioClip));
			}
			else if(res[i].Type == "texture")
			{
				Singleton<ResManager>.inst.ResLoad(res[i].Path+res[i].Name,typeof(Texture));
			}
            else if(res[i].Type == "texture2D")
            {
                Singleton<ResManager>.inst.ResLoad(res[i].Path + res[i].Name, typeof(Texture2D));
            }
			else if(res[i].Type == "animController")
			{
				Singleton<ResManager>.inst.ResLoad(res[i].Path+res[i].Name,typeof(RuntimeAnimatorController));
			}
			else if(res[i].Type == "material")
			{
				Singleton<ResManager>.inst.ResLoad(res[i].Path + res[i].Name,typeof(Material));
			}
            else if (res[i].Type == "text")
            {
                Singleton<ResManager>.inst.ResLoad(res[i].Path + res[i].Name, typeof(TextAsset));
            }
		}
	}
	
	/// <summary>
	/// Shared by base and scene loading; it forwards the list to PreLoad unchanged.
	/// </summary>
	void PreloadRes(List<ResInfo> res)
	{
		PreLoad(res);
	}
}
