/*
 * Loads game resources and config tables from AssetBundles stored under
 * Application.persistentDataPath, or from Resources when no bundle is listed or in debug mode,
 * caching objects by path and bundles by name. The AllResource table maps a resource path to its
 * bundle, and AssetDepands maps a bundle to the one it depends on. At startup, InitResData parses
 * small tables at once and hands large ones to a worker thread and to either a second thread or
 * the LoadBigXML2 coroutine. The first finisher to find all parsing done runs InitManager, which
 * sets RestInit, and WaitParseXMLDone polls that flag before entering the world.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DataProperty;

/// <summary>
/// Cache entry for a loaded bundle. Remove is reset to false each time the bundle is fetched.
/// </summary>
public class Asset
{
    public AssetBundle Bundle;
    public bool Remove;
}

public class ResManager : Singleton<ResManager>
{
    DataList mAllResList = null;
    DataList mAssetDepands = null;
    
    /// <summary>
    /// Single-object caches: mRefData holds results from Resources and mRefAssetData holds results
    /// from bundles. The plural pair does the same for LoadAll results. Null results are cached
    /// too.
    /// </summary>
    Dictionary<string, Object> mRefData = new Dictionary<string, Object>();
    Dictionary<string, Object> mRefAssetData = new Dictionary<string, Object>();

    Dictionary<string, Object[]> mRefDatas = new Dictionary<string, Object[]>();
    Dictionary<string, Object[]> mRefAssetDatas = new Dictionary<string, Object[]>();

    Dictionary<string, Asset> mAssetList = new Dictionary<string, Asset>();
    private bool isLoadBigXMLFinish = false;
    public bool FirInit = true;
    public bool RestInit = false;
    private Thread mThread;
    private Thread mThreadParseBigXML;
    public int ParseIndex;
    public int ParseTotal;
    Dictionary<string, string> initLoadStr = new Dictionary<string, string>();
    /// <summary>
    /// Raw text of server tables deferred from the main thread, keyed by "XML/Server/" plus the
    /// table name. It is filled before the worker threads start and cleared by InitManager.
    /// </summary>
    public Dictionary<string, string> ServerStr = new Dictionary<string, string>();

    //可能会大的xml存储key:filepath value:cantype
    public Dictionary<string, bool> bigXML = new Dictionary<string, bool>();
    public ResManager()
    {

    }

    /// <summary>
    /// The threads are only created here. InitResData starts them, and a Thread can be started only
    /// once, so the null check on mAllResList in InitResData keeps it from running twice.
    /// </summary>
    protected override void InitAwake()
    {
        mThread = new Thread(LoadRestData);
        mThread.Priority = System.Threading.ThreadPriority.Lowest;
        mThreadParseBigXML = new Thread(LoadBigXML);
        mThreadParseBigXML.Priority = System.Threading.ThreadPriority.BelowNormal;
        Object.DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Fetches the announcement config from the AnnounceURL of UrlConfig row 1 and parses it with
    /// an empty key. Failures are only logged.
    /// </summary>
    IEnumerator DownloadXML()
    {
        var urlCfg = DataListManager.inst.GetData("UrlConfig", 1);
        WWW www = new WWW(urlCfg.GetString("AnnounceURL"));
        yield return www;
        if (www.error == null || www.error == string.Empty)
        {
            if (!DataListManager.inst.Parse(string.Empty, www.text))
            {
                Debug.LogError("Resolution failure");
            }
        }
        else
        {
            Debug.LogError("www.error != null");
        }
    }

    public void InitResData()
    {
        if (mAllResList == null)
        {
            TextAsset preLoadRes = null;
            // In debug mode every table is parsed on the main thread from Resources, so ServerStr
            // and bigXML stay empty. The rest thread then finds ParseTotal 0 and the big-table
            // thread sets its flag at once, which lets InitManager run as soon as both finish.
            if (CFG.DebugMode)
            {
                foreach (var obj in Singleton<ResManager>.inst.ResLoadAll("XML/Client"))
                {
                    var text = obj as TextAsset;
                    if (text.name == "WordCheck")
                        continue;
                    string key = "XML/Client/" + text.name;
                    DataListManager.inst.Parse(key, text.text);
                }

                foreach (var obj in Singleton<ResManager>.inst.ResLoadAll("XML/Server/"))
                {
                    var text = obj as TextAsset;
                    if (CFG.IsIOSCheck() == true && text.name.Contains("Announcement"))
                        continue;
                    string key = "XML/Server/" + text.name;
                    DataListManager.inst.Parse(key, text.text);
                }

                mAllResList = DataListManager.inst.GetDataList("AllResource");
                mAssetDepands = DataListManager.inst.GetDataList("AssetDepands");
                preLoadRes = Singleton<ResManager>.inst.ResLoad("XML/PreLoadRes", typeof(TextAsset)) as TextAsset;
                mThread.Start();
                mThreadParseBigXML.Start();
                if (CFG.IsIOSCheck() == false)
                    StartCoroutine(DownloadXML());
            }
            else
            {
                // AllResource has to be parsed first, because ResLoadXML looks bundles up in
                // mAllResList.
                var xmlBundle = LoadBundle("Resource/XML/resXML");
                var allResource = xmlBundle.Load("AllResource") as TextAsset;
                DataListManager.inst.Parse("AllResource", allResource.text);
                mAllResList = DataListManager.inst.GetDataList("AllResource");

                var preLoadBundle = LoadBundle("Resource/XML/preloadXML");
                preLoadRes = preLoadBundle.Load("PreLoadRes") as TextAsset;

                Object[] server = Singleton<ResManager>.inst.ResLoadXML("XML/Server/");
                Debug.Log("Load server xml " + System.DateTime.Now.ToString());
                for (int i = 0; i < server.Length; i++)
                {
                    var text = server[i] as TextAsset;
                    string key = "XML/Server/" + text.name;

                    //有些比较大的xml单线程加载可以放到服务里加载
                    if (key.Contains("exp") || key.Contains("UrlConfig") || key.Contains("Skill")  || key.Contains("Guide") 
                        || key.Contains("Camp") || key.Contains("Server_List") || key.Contains("Equip")
                        || key.Contains("Card") || key.Contains("WelfareConfig") || key.Contains("Pet") 
                        || key.Contains("Announcement"))
                    {
                        // During the iOS check, announcement tables are skipped entirely.
                        if (CFG.IsIOSCheck() == true && text.name.Contains("Announcement"))
                            continue;
                        DataListManager.inst.Parse(key, text.text);
                    }
                    else
                    {
                        ServerStr.Add(key, text.text);
                    }
                }
                foreach (var obj in Singleton<ResManager>.inst.ResLoadXML("XML/Client"))
                {
                    var text = obj as TextAsset;
                    string key = "XML/Client/" + text.name;
                    if (key.Contains("AllResource"))
                        continue;
                    DataListManager.inst.Parse(key, text.text);
                }
                mAssetDepands = DataListManager.inst.GetDataList("AssetDepands");
                // These two keys are parsed separately by LoadBigXML or LoadBigXML2, and
                // LoadRestData skips them. They must still be in ServerStr to be parsed at all.
                bigXML.Add("XML/Server/ZoneMonster", true);
                bigXML.Add("XML/Server/Zone", true);
                isLoadBigXMLFinish = false;
                // Both threads enumerate ServerStr, so they start only after the loop above has
                // filled it.
                mThread.Start();
                // On two cores or fewer, the big-table thread is left unstarted and
                // WaitParseXMLDone runs LoadBigXML2 on the main thread instead.
                if (PhoneNativeUtil.GetiOSCPUCoreCount() > 2)
                {
                    mThreadParseBigXML.Start();
                }
                if (CFG.IsIOSCheck() == false)
                    StartCoroutine(DownloadXML());
            }
            // preLoadRes must have loaded, since InitPreload reads its text.
            InitPreload(preLoadRes);
            //初始化分包资源
            if (!CFG.DebugMode)
            {
                loadBaseAssetBundle();
            }
        }
    }

    /// <summary>
    /// Main-thread variant for low core counts. It waits one second, then parses each big table
    /// with a 0.3 second pause between them to spread the work over frames.
    /// </summary>
    public IEnumerator LoadBigXML2()
    {
        Debug.Log("LoadBigXML2 ====  Start");
        yield return new WaitForSeconds(1);
        foreach (string key in bigXML.Keys)
        {
            if (ServerStr.ContainsKey(key))
            {
                DataListManager.inst.Parse(key, ServerStr[key]);
                yield return new WaitForSeconds(0.3f);
            }
        }
        Debug.Log("LoadBigXML2 ====  End");
        isLoadBigXMLFinish = true;
        if (IsStartInitManager())
        {
            InitManager();
        }
    }

    /// <summary>
    /// Runs on a worker thread. It, LoadRestData and LoadBigXML2 all call InitManager when they
    /// finish, and only the first to pass the IsStartInitManager check runs it.
    /// </summary>
    public void LoadBigXML()
    {
        Debug.Log("LoadBigXML ====  Start");
        foreach (string key in bigXML.Keys)
        {
            if (ServerStr.ContainsKey(key))
            {
                DataListManager.inst.Parse(key, ServerStr[key]);
            }
        }
        Debug.Log("LoadBigXML ====  End");
        isLoadBigXMLFinish = true;
        if (IsStartInitManager())
        {
            InitManager();
        }
    }

    public void LoadRestData()
    {
        try
        {
            ParseIndex = 0;
            // ParseIndex counts every key, including the big ones the loop skips, so it reaches
            // ParseTotal when the loop ends. A parse that throws is only logged, which leaves
            // ParseIndex short and makes IsStartInitManager fail from then on.
            ParseTotal = ServerStr.Keys.Count;
            foreach (var key in ServerStr.Keys)
            {
                if (!bigXML.ContainsKey(key))
                {
                    DataListManager.inst.Parse(key, ServerStr[key]);
                }
                ParseIndex++;
            }
            Debug.Log("LoadRestCnt " + ParseIndex);
            if (IsStartInitManager())
            {
                InitManager();
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message + "\n~~~" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Requires both the big tables and the rest to be parsed, and InitManager not run yet.
    /// The check is made under a lock and claims the run, so two threads cannot both pass it.
    /// </summary>
    bool IsStartInitManager()
    {
        // The assignment comes last in the && chain, so it runs, and the expression is true, only
        // when every earlier condition holds.
        lock (bigXML)
            return !RestInit && !initManagerClaimed && isLoadBigXMLFinish && ParseIndex == ParseTotal && (initManagerClaimed = true);
    }
    bool initManagerClaimed;

    /// <summary>
    /// Runs on whichever thread or coroutine claimed it. It sets RestInit, which ends the wait in
    /// WaitParseXMLDone, and frees the deferred texts.
    /// </summary>
    void InitManager()
    {
        Debug.Log("InitManager");
        PushManager.Inst.GetPushList();
        VIPManager.Inst.Init();
        PVPExpManager.Inst.Init();
        PLAYER.InitDungeonMap();
        PLAYER.InitWonderLandMap();
        StrongerManager.Inst.Init();
        PetTree.Init();
        FamilyBattleManager.inst.InitFromXML();
        RestInit = true;
        ServerStr.Clear();
    }

    /// <summary>
    /// Shows the loading panel while parsing is unfinished, then polls RestInit once a second.
    /// </summary>
    public IEnumerator WaitParseXMLDone()
    {
        if (!RestInit)
        {
            Panel_Loading panel = UI.GetPanel<Panel_Loading>();
            panel.InitParseRes();
            panel.SetVisible(true, false, false);
        }

        // Uses the same core check as InitResData: this coroutine replaces the big-table thread
        // that was not started there.
        if (PhoneNativeUtil.GetiOSCPUCoreCount() <= 2)
        {
            StartCoroutine(LoadBigXML2());
        }
        while (!RestInit)
        {
            yield return new WaitForSeconds(1f);
        }
        // FirInit limits these setups to the first entry; later calls skip them.
        if (FirInit)
        {
            if (!RedEventManager.inst.IsInit())
            {
                RedEventManager.inst.Init();
            }
            PushManager.Inst.UpdatePush();
            CharacterManager.inst.InitAsyncList();
            FirInit = false;
        }

        // Moves the current server to the end of the recent list, adding it if absent, and saves
        // the config before entering the world.
        if (!ServerManager.Instance.RecentList.Contains(ServerManager.Instance.CurServer.ID))
        {
            ServerManager.Instance.AddRecent(ServerManager.Instance.CurServer.ID);
        }
        else
        {
            ServerManager.Instance.MoveToEnd(ServerManager.Instance.CurServer.ID);
        }
        CFG_SAVE.SaveConfig();
        CFG.last_logined_ip = ServerManager.Instance.CurServer.ID.ToString();
        NET.GAME_REQ.EnterWorld();
    }

    public void InitPreload(TextAsset text)
    {
        PreloadManager.Inst.Parse(text.text);
    }

    /// <summary>
    /// Loads every resource whose AllResource name contains path, each from its own bundle by the
    /// last path segment, so "XML/Server/Zone" loads "Zone". Results are not cached and
    /// dependencies are not loaded. Falls back to Resources.LoadAll only when no bundle loaded at
    /// all.
    /// </summary>
    public Object[] ResLoadXML(string path)
    {
        Object[] result = null;
        List<Object> list = new List<Object>();
        bool hasObject = false;
        if (mAllResList != null)
        {
            foreach (Data data in mAllResList.AllData.Values)
            {
                if (data.Name.Contains(path))
                {
                    AssetBundle bundle = this.LoadBundle("Resource/" + data.GetString("bundlePath"));
                    if (bundle != null)
                    {
                        string[] strs = data.Name.Split('/');
                        string lastPath = string.Empty;
                        if (strs.Length > 1)
                        {
                            lastPath = strs[strs.Length - 1];
                        }
                        else
                        {
                            lastPath = path;
                        }
                        Object obj = bundle.Load(lastPath, typeof(Object));
                        list.Add(obj);
                        hasObject = true;
                    }
                }
            }
        }
        if (hasObject == false)
        {
            result = Resources.LoadAll(path);
        }
        else
        {
            result = new Object[list.Count];
            for (int index = 0; index < list.Count; index++)
            {
                result[index] = list[index];
            }

        }
        return result;
    }

    /// <summary>
    /// Exact-name lookup that loads the bundle's dependency first and caches the whole bundle's
    /// contents under path. The first matching bundle that loads wins. The Resources fallback
    /// result is cached as well, even when it finds nothing.
    /// </summary>
    public Object[] ResLoadAll(string path)
    {
        Object[] result = null;

        if (mRefDatas.ContainsKey(path))
            return mRefDatas[path];

        if (mRefAssetDatas.ContainsKey(path))
            return mRefAssetDatas[path];

        bool hasObject = false;
        if (mAllResList != null)
        {
            foreach (Data data in mAllResList.AllData.Values)
            {
                if (data.Name == path)
                {
                    string bundlePath = data.GetString("bundlePath");

                    // 更新depands
                    Data depands = mAssetDepands.Get(bundlePath);
                    if (depands != null)
                    {
                        string depandsPath = depands.GetString("depands");
                        LoadDepandsAsset(depandsPath);
                    }

                    AssetBundle bundle = this.LoadBundle("Resource/" + bundlePath);

                    if (bundle != null)
                    {
                        result = bundle.LoadAll();
                        mRefAssetDatas.Add(path, result);
                        hasObject = true;
                        break;
                    }
                }
            }
        }

        if (hasObject == false)
        {
            result = Resources.LoadAll(path);
            mRefDatas.Add(path, result);
        }
        return result;
    }

    /// <summary>
    /// Returns an already cached object without loading anything. Null means the path is not cached
    /// or was cached as null.
    /// </summary>
    public Object CheckExist(string path)
    {
        if (mRefData.ContainsKey(path))
        {
            return mRefData[path];
        }
        if (mRefAssetData.ContainsKey(path))
        {
            return mRefAssetData[path];
        }
        return null;
    }

    /// <summary>
    /// The first object stored for a path is kept, and later ones are ignored.
    /// </summary>
    public void AddAssetData(string path, Object obj)
    {
        if (!mRefAssetData.ContainsKey(path))
        {
            mRefAssetData.Add(path, obj);
        }
    }

    /// <summary>
    /// Same lookup as ResLoadAll but for one object, loaded from the bundle by the last path
    /// segment with the requested type. A null load is still cached, so later calls return null
    /// without retrying.
    /// </summary>
    public Object ResLoad(string path, System.Type type)
    {
        string[] strs = path.Split('/');
        string lastPath = string.Empty;
        if (strs.Length > 1)
        {
            lastPath = strs[strs.Length - 1];
        }
        else
        {
            lastPath = path;
        }
        if (mRefData.ContainsKey(path))
        {
            return mRefData[path];
        }
        if (mRefAssetData.ContainsKey(path))
        {
            return mRefAssetData[path];
        }

        Object result = null;

        bool hasObject = false;
        if (mAllResList != null)
        {
            foreach (Data data in mAllResList.AllData.Values)
            {
                if (data.Name == path)
                {
                    string bundlePath = data.GetString("bundlePath");
                    Data depands = mAssetDepands.Get(bundlePath);
                    if (depands != null)
                    {
                        string depandsPath = depands.GetString("depands");
                        LoadDepandsAsset(depandsPath);
                    }
                    AssetBundle bundle = this.LoadBundle("Resource/" + bundlePath);

                    if (bundle != null)
                    {
                        result = bundle.Load(lastPath, type);
                        if (result == null)
                        {
                            Debug.Log("~~~~~ResLoad:" + lastPath);
                        }
                        mRefAssetData.Add(path, result);
                        hasObject = true;
                        break;
                    }
                }
            }
        }

        // The Resources fallback ignores type and caches its result, null included.
        if (hasObject == false)
        {
            result = Resources.Load(path);
            mRefData.Add(path, result);
        }
        return result;
    }

    /// <summary>
    /// Returns only bundles that are already cached; nothing is loaded.
    /// </summary>
    public AssetBundle GetBundleLoaded(string name)
    {
        if (mAssetList.ContainsKey(name))
        {
            mAssetList[name].Remove = false;
            return mAssetList[name].Bundle;
        }
        return null;
    }

    //目前与pc端做了统一，都是从持久化路径读取AB包
    public AssetBundle LoadBundleSync(string name)
    {
        // Unlike LoadBundle, this ignores debug mode and does not check that the file exists, so a
        // missing file throws from File.ReadAllBytes.
        if (mAssetList.ContainsKey(name))
        {
            mAssetList[name].Remove = false;
            return mAssetList[name].Bundle;
        }

        byte[] bytes = null;
        string filePath = Application.persistentDataPath + "/" + name + ".unity3d";
        bytes = File.ReadAllBytes(filePath);
        LogSystem.Log("load uri " + filePath);
        AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(bytes);
        AddAssetRef(name, bundle);
        return bundle;
    }

    /// <summary>
    /// Each call reads the file again, and the bundle is not added to mAssetList.
    /// </summary>
    public AssetBundleCreateRequest LoadBundleAsync(string name)
    {
        byte[] bytes = null;
        string filePath = Application.persistentDataPath + "/" + name + ".unity3d";
        bytes = File.ReadAllBytes(filePath);
        AssetBundleCreateRequest bundle = AssetBundle.CreateFromMemory(bytes);
        return bundle;
    }

    /// <summary>
    /// Returns null in debug mode or when the file is absent, which sends callers to their
    /// Resources fallback. Otherwise the whole file is read into memory, turned into a bundle at
    /// once and cached by name.
    /// </summary>
    public AssetBundle LoadBundle(string name)
    {
        if (CFG.DebugMode)
        {
            return null;
        }

        if (mAssetList.ContainsKey(name))
        {
            mAssetList[name].Remove = false;
            return mAssetList[name].Bundle;
        }

        byte[] bytes = null;
        AssetBundle bundle = null;
        string filePath = Application.persistentDataPath + "/" + name + ".unity3d";

        if (!File.Exists(filePath))
        {
            return null;
        }
        bytes = File.ReadAllBytes(filePath);
        bundle = AssetBundle.CreateFromMemoryImmediate(bytes);
        AddAssetRef(name, bundle);

        return bundle;
    }

    /// <summary>
    /// Follows AssetDepands links to an entry with no further dependency and loads only that last
    /// bundle with LoadAll. If B depends on C and C has no entry, a call with B loads Resource/C.
    /// </summary>
    void LoadDepandsAsset(string path)
    {
        Data depands = mAssetDepands.Get(path);
        if (depands == null || depands.GetString("depands") == string.Empty)
        {
            path = "Resource/" + path;
            AssetBundle bundleDepands = this.LoadBundle(path);
            if (bundleDepands != null)
            {
                bundleDepands.LoadAll();
            }
        }
        else
        {
            LoadDepandsAsset(depands.GetString("depands"));
        }
    }

    /// <summary>
    /// For example, "UI/Panel/Main" gives "Main", and a path with no slash is returned as it is.
    /// </summary>
    public string GetResLastPath(string path)
    {
        string[] strs = path.Split('/');
        string lastPath = string.Empty;
        if (strs.Length > 1)
        {
            lastPath = strs[strs.Length - 1];
        }
        else
        {
            lastPath = path;
        }
        return lastPath;
    }

    //从配置表寻找该资源打包前所处的bundlePath
    public string GetAssetPath(string path)
    {
        // Returns the bundle path for an exact AllResource name, or an empty string when there is
        // none. As a side effect, it loads that bundle's dependency.
        string[] strs = path.Split('/');
        string lastPath = string.Empty;
        if (strs.Length > 1)
        {
            lastPath = strs[strs.Length - 1];
        }
        else
        {
            lastPath = path;
        }
        if (mAllResList != null)
        {
            foreach (Data data in mAllResList.AllData.Values)
            {
                if (data.Name == path)
                {
                    string bundlePath = data.GetString("bundlePath");
                    Data depands = mAssetDepands.Get(bundlePath);
                    if (depands != null)
                    {
                        string depandsPath = depands.GetString("depands");
                        LoadDepandsAsset(depandsPath);
                    }
                    return bundlePath;
                }
            }
        }
        return string.Empty;
    }

    public Object ResLoadByBundle(AssetBundle bundle, string path, System.Type type)
    {
        Object result = bundle.Load(path, type);
        return result;
    }

    public AssetBundleRequest ResLoadAsync(AssetBundle bundle, string path, System.Type type)
    {
        AssetBundleRequest result = bundle.LoadAsync(path, type);
        return result;
    }

    public AssetBundleCreateRequest ResLoadAssetAsync(string path)
    {
        AssetBundleCreateRequest result = LoadBundleAsync("Resource/" + path);
        return result;
    }

    public void loadBaseAssetBundle()
    {
        // Loads every .unity3d file under these three folders up front, each under the folder name
        // plus its file name without extension. UnloadAsset keeps bundles from these folders.
        string[] abArr = new string[] { "Resource/Shader", "Resource/PcBase", "Resource/Sound" };
        for (int i = 0; i < abArr.Length; i++)
        {
            if (Directory.Exists(Application.persistentDataPath + "/" + abArr[i]))
            {
                string[] fileArr = Directory.GetFiles(Application.persistentDataPath + "/" + abArr[i], "*.unity3d", SearchOption.AllDirectories);
                for (int j = 0; j < fileArr.Length; j++)
                {
                    LoadBundle(abArr[i] + "/" + Path.GetFileNameWithoutExtension(fileArr[j]));
                }
            }
        }

        if (File.Exists("Resource/Resource/UI/uid009438334e9f8797e9dfd0dbcf54e0d"))
        {
            LoadBundle("Resource/UI/uid009438334e9f8797e9dfd0dbcf54e0d");
        }
    }

    /// <summary>
    /// Drops only the object caches; bundles in mAssetList stay loaded.
    /// </summary>
    public void UnLoadRes()
    {
        mRefData.Clear();
        mRefAssetData.Clear();
        mRefDatas.Clear();
        mRefAssetDatas.Clear();
    }

    /// <summary>
    /// A name already registered keeps its first bundle, and the new one is not stored.
    /// </summary>
    public void AddAssetRef(string assetName, AssetBundle bundle)
    {
        Asset assetRef = new Asset();
        assetRef.Bundle = bundle;
        assetRef.Remove = false;
        if (!mAssetList.ContainsKey(assetName))
        {
            mAssetList.Add(assetName, assetRef);
        }
    }

    /// <summary>
    /// 释放已经缓存的AB包
    /// </summary>
    public void UnloadAsset()
    {
        // Animation bundles, the three base folders and two named UI bundles are kept. Every other
        // cached bundle is unloaded with Unload(false), which leaves objects already loaded from
        // it in place, and is removed from mAssetList. Entries holding a null bundle stay in the
        // list.
        List<string> removeList = new List<string>();
        foreach (string key in mAssetList.Keys)
        {
            if (key.Contains("_anim")
                || key.Contains("PcBase/")
                || key.Contains("Sound/")
                || key.Contains("Shader/")
                || key.Contains("Resource/UI/uid009438334e9f8797e9dfd0dbcf54e0d")
                || key.Contains("Resource/UI/icon02ef5e8e8b0791c10c1f2268e340f230"))
            {
                continue;
            }
            removeList.Add(key);
        }
        foreach (string removeKey in removeList)
        {
            if (mAssetList[removeKey].Bundle != null)
            {
                mAssetList[removeKey].Bundle.Unload(false);
                mAssetList[removeKey].Bundle = null;
                mAssetList.Remove(removeKey);
            }
        }


        // Then releases unreferenced assets and clears the async info held by CharacterManager.
        Resources.UnloadUnusedAssets();
        CharacterManager.inst.ClearAsyncInfo();
    }
}
