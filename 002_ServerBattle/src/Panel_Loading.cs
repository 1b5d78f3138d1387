/*
 * Shows a loading screen with a background texture, a tip line and a simulated percentage, then
 * hides itself and reports completion. Init, or InitParseRes for the config-parsing load, must run
 * before opening: it picks the configuration record mData and hides the Effect layer from the
 * second UI camera. OnOpen mounts the tip, progress label and effect prefabs at the slots that
 * record names. OnUpdate advances the fake progress each frame, faster once IsEnd is set, and at
 * 100% starts RemoveAsset, which unloads resources, restores the Effect layer, hides the panel and
 * fires OnFinish once.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using System.Security.Cryptography;
using System.Collections;
using UnityEngine;

public class Panel_Loading : IPanel
{
    public delegate void FinishEvent(int id);
    #region 控件变量
    UITexture myTexture;
    UILabel mContent;
    UILabel mProgress;
    #endregion
    #region 成员变量
    /// <summary>
    /// Per-frame increments: mDeltaOffset below mSlowStart, then mDeltaSlowOffset up to mStopStart,
    /// where progress waits for IsEnd, after which mDeltaFastOffset applies.
    /// </summary>
    float mDeltaOffset = 0.01f;
    float mDeltaFastOffset = 0.1f;
    float mDeltaSlowOffset = 0.01f;
    float mSlowStart = 0.5f;
    float mStopStart = 0.99f;
    float mLastTime;
    float mNextFillAmount;
    /// <summary>
    /// Minimum seconds between refreshes of the percentage label.
    /// </summary>
    float mDeltaTime = 0.06f;
    float mDuring;
    DataProperty.Data mData;
    Transform mEffParent;
    Transform mProgressParent;
    Transform mTipParent;
    List<UnityEngine.GameObject> mMountList = new List<UnityEngine.GameObject>();
    int mMapID = -1;
    //是否已经将界面加载完
    public bool IsEnd = false;
    #endregion
    //是否移除资源
    public bool RemoveAssetStart = false;
    /// <summary>
    /// 是否是解析配置状态
    /// </summary>
    bool mIsParseRes = false;
    bool IsParsingLoad
    {
        // InitParseRes sets mMapID to 99, so this is true only for that load.
        get { return mMapID == 99; }
    }

    public FinishEvent OnFinish;


    /// <summary>
    /// 初始化资源
    /// </summary>
    /// <param name="mapID">地图id</param>
    public void Init(int mapID)
    {
        //随机换图
        DataProperty.Data data = DataListManager.inst.GetData("GameConfig", 50);
        string[] strs = { "||" };
        string[] names = data.GetString("name").Split(strs, StringSplitOptions.None);
        // In every branch below, the background is picked at random from the "||"-separated names
        // in GameConfig record 50; the zone record only decides mData.
        int index = UnityEngine.Random.Range(0, names.Length - 1);
        string path = "UI/Texture/loading/" + names[index];
        if (mIsParseRes == false)
        {

            // The zone's own configuration is used when both recharge flags are set, when the
            // player entered the world map on an odd pass count, or for map IDs above 900;
            // otherwise the shared "first" or "second" record is chosen by the first-recharge
            // flag.
            if ((PLAYER.FinishFirRecharge && PLAYER.FinishSecRecharge) || (PLAYER.EnterWorldMap && PLAYER.PassWorldMapNum % 2 == 1)
                || mapID > 900)
            {
                data = DataListManager.inst.GetData("Zone", mapID);
                mMapID = mapID;
                mData = DataListManager.inst.GetData("Zone_LoadingPic", data.GetInt("LoadingPicture"));
                var mtp = Singleton<ResManager>.inst.ResLoad(path, typeof(UnityEngine.Texture2D));
                myTexture.mainTexture = mtp as UnityEngine.Texture2D;
                mContent.text = GetContent();
            }
            else if (!PLAYER.FinishFirRecharge)
            {
                mData = DataListManager.inst.GetData("Zone_LoadingPic", "first");
                var mtp2 = Singleton<ResManager>.inst.ResLoad(path, typeof(UnityEngine.Texture2D));
                myTexture.mainTexture = mtp2 as UnityEngine.Texture2D;
                mContent.text = GetContent();
            }
            else
            {
                mData = DataListManager.inst.GetData("Zone_LoadingPic", "second");
                var mtp3 = Singleton<ResManager>.inst.ResLoad(path, typeof(UnityEngine.Texture2D));
                myTexture.mainTexture = mtp3 as UnityEngine.Texture2D;
                mContent.text = GetContent();
            }
            // Cleared after each normal load, so the world-map condition counts once per entry.
            PLAYER.EnterWorldMap = false;
        }
        else
        {
            // With the flag set, it is cleared and only the EnterWorld text is shown; mData keeps
            // its previous value.
            mIsParseRes = false;
            mContent.text = TEXT.LABEL("EnterWorld");
        }
        int layer = UnityEngine.LayerMask.NameToLayer("Effect");
        // Removes the Effect layer bit from the second UI camera's culling mask; RemoveAsset sets
        // it back. The & 31 keeps the shift inside the 32-bit mask.
        UICamera.list[1].camera.cullingMask &= ~(1 << (layer & 31));
    }
    /// <summary>
    /// 初始化解析资源
    /// </summary>
    public void InitParseRes()
    {
        DataProperty.Data data = DataListManager.inst.GetData("GameConfig", 50);
        string[] strs = { "||" };
        string[] names = data.GetString("name").Split(strs, StringSplitOptions.None);
        int index = UnityEngine.Random.Range(0, names.Length - 1);
        string path = "UI/Texture/loading/" + names[index];
        mMapID = 99;
        mData = DataListManager.inst.GetData("Zone_LoadingPic", mMapID);
        var mtp = Singleton<ResManager>.inst.ResLoad(path, typeof(UnityEngine.Texture2D));
        myTexture.mainTexture = mtp as UnityEngine.Texture2D;
        mContent.text = GetContent();
        //正在读取但还没有读取完成之前不能跳过，开启对摄像机的遮罩
        int layer = UnityEngine.LayerMask.NameToLayer("Effect");
        UICamera.list[1].camera.cullingMask &= ~(1 << (layer & 31));
    }
    #region 重写函数
    protected override void OnOpen()
    {
        // All three mount steps read mData, so Init or InitParseRes must have run first.
        EquipTip();
        EquipProgress();
        EquipEffect();
        mLastTime = 0;
        mNextFillAmount = 0;
        mProgress.text = "0%";
        mDuring = UnityEngine.Time.time;
        IsEnd = false;
        RemoveAssetStart = false;
        // The offset is added only when z is not already -200; OnAwake applies the same shift
        // once.
        if (this.transform.localPosition.z != -200f)
            this.transform.localPosition += new UnityEngine.Vector3(0, 0, -200);

    }

    protected override void OnClose()
    {
        foreach (UnityEngine.GameObject go in mMountList)
            UnityEngine.GameObject.Destroy(go);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Loading>(this);
        mContent = transform.Find("Tip/Tip1/Des").GetComponent<UILabel>();
        mProgress = transform.Find("Progress/Pro1/Progress").GetComponent<UILabel>();
        myTexture = transform.FindChild("ResImg").GetComponent<UITexture>();
        this.mEffParent = this.transform.FindChild("Eff");
        this.mProgressParent = transform.FindChild("Progress");
        this.mTipParent = transform.FindChild("Tip");
        //设置层级
        this.transform.localPosition += new UnityEngine.Vector3(0, 0, -200);
    }
    protected override void OnUpdate()
    {
        // With the default values, 50 frames take the bar to 50% and about 49 more to 99%, where
        // it waits; once IsEnd is true it gains 10 points a frame.
        if (IsEnd)//结束 加速
        {
            mNextFillAmount += mDeltaFastOffset;
        }
        else if(mNextFillAmount<mStopStart)
        {
            if (mNextFillAmount < mSlowStart)
            {
                mNextFillAmount += mDeltaOffset;
            }
            else
            {
                mNextFillAmount += mDeltaSlowOffset;
            }
        }
        if (UnityEngine.Time.time - mLastTime > mDeltaTime)
        {
            // The raw value can pass 1, so capping here keeps the label at most 100%.
            if (mNextFillAmount >= 1)
                mNextFillAmount = 1.00f;
            mProgress.text = (int)(mNextFillAmount * 100)+"%";
            mLastTime = UnityEngine.Time.time;
            
        }
        // RemoveAsset sets RemoveAssetStart first, so the coroutine starts once per opening.
        if (mNextFillAmount >= 1.00f&&!RemoveAssetStart)
        {
            StartCoroutine(RemoveAsset());
        }
    }
    #endregion
    IEnumerator RemoveAsset()
    {
        RemoveAssetStart = true;
        Singleton<ResManager>.inst.UnloadAsset();
        yield return new UnityEngine.WaitForSeconds(1f);
        UI.FadeIn();
        int layer = UnityEngine.LayerMask.NameToLayer("Effect");
        UICamera.list[1].camera.cullingMask |= 1 << (layer & 31);
        SetVisible(false, false);
        gameObject.SetActive(false);
        // The handler receives the current actor's id and is then cleared, so it runs once and
        // must be assigned again for the next load.
        if (this.OnFinish != null)
        {
            OnFinish(PLAYER.CurrentActorInfo.id);
            OnFinish = null;
        }
    }


    #region 私有函数
    void EquipEffect()
    {
        // Each entry "Eff1" to "EffN" holds "index:path"; empty entries are skipped. For example,
        // "2:somePath" mounts that prefab under the child Eff2.
        for (int i = 0; i < mData.GetInt("EffCount"); i++)
        {
            int index;
            string path;
            string str = mData.GetString("Eff" + (i + 1));
            if (str != string.Empty)
            {
                GetEffect(str, out index, out path);
                MountEffect(mEffParent.FindChild("Eff" + index), path);
            }
        }
    }

    void EquipProgress()
    {
        int index = mData.GetInt("ProMount");
        MountProgress(index);
    }

    void EquipTip()
    {
        int index = mData.GetInt("TipMount");
        MountTip(index);
    }

    void MountTip(int index)
    {
        Transform tran = this.mTipParent.FindChild("Tip" + index);
        // Reparents the existing tip label under the configured slot and centres it there;
        // MountProgress does the same for the percentage label.
        mContent.transform.parent = tran;
        mContent.transform.localPosition = UnityEngine.Vector3.zero;
    }

    void MountProgress(int index)
    {
        Transform tran = this.mProgressParent.FindChild("Pro" + index);
        mProgress.transform.parent = tran;
        mProgress.transform.localPosition = UnityEngine.Vector3.zero;
    }

    void MountEffect(Transform tran, string path)
    {
        var eff = Singleton<ResManager>.inst.ResLoad(path, typeof(UnityEngine.GameObject));
        // The instance is placed at the slot's origin with unit scale and recorded in mMountList
        // so OnClose can destroy it.
        UnityEngine.GameObject obj = UnityEngine.GameObject.Instantiate(eff) as UnityEngine.GameObject;
        obj.transform.parent = tran;
        obj.transform.localPosition = UnityEngine.Vector3.zero;
        obj.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
        mMountList.Add(obj);
    }
    void GetEffect(string str, out int index, out string path)
    {
        index = -1;
        path = string.Empty;
        // The text before the first colon is parsed as the slot number, and the text after it
        // becomes the resource path.
        string[] strs = str.Split(':');
        if (strs.Length > 0)
        {
            index = int.Parse(strs[0]);
            path = strs[1];
        }

    }

    /// <summary>
    /// 获取提示内容
    /// </summary>
    string GetContent()
    {
        DataProperty.DataList dl = DataListManager.inst.GetDataList("LoadingText");
        // A fresh generator seeded by GetRandomSeed picks a row of the LoadingText list; the local
        // mData hides the field, which stays unchanged.
        System.Random ran = new System.Random(GetRandomSeed());
        int index = ran.Next(0, dl.Count - 1);
        Data mData = dl.GetByIndex(index);
        return mData.GetString("text");
    }
    /// <summary>
    /// 随机种子
    /// </summary>
    static int GetRandomSeed()
    {
        byte[] bytes = new byte[4];
        RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
        rng.GetBytes(bytes);
        // Four bytes from the cryptographic provider become the seed, so it does not follow the
        // clock and may be negative.
        return BitConverter.ToInt32(bytes, 0);
    }

    #endregion
}
