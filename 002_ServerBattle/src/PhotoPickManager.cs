/*
 * Picks images on Android through a native plugin and uploads them. Also loads album, face,
 * announcement and record images through HttpPostGetManager, which downloads them or reads a
 * per-kind cache folder under ZooUtil.GetCachePath. A pick stores the callback and upload URL in
 * fields; the native side later calls PickPhotoCallback, which posts the chosen file to that URL.
 * Size limits and cache lifetimes are read from the SpaceConfig and GameConfig tables when the
 * singleton wakes.
 */
using UnityEngine;
using System;
using System.IO;
using DataProperty;
using CustomEventSystem;

/// <summary>
/// PhotoPickManager.cs
/// 相册、图片管理系统
/// 
/// 实现了拍照 、上传图片 、打开相册上传图片 、加载网络图片功能接口
/// 
/// </summary>
public class PhotoPickManager : CustomSingleton<PhotoPickManager>
{
    /// <summary>
    /// Native plugin instance, created on the first Android pick and reused afterwards.
    /// </summary>
    AndroidJavaObject jo;
    public enum PickType
    {
        Default = 0,    //上层调起
        TakePhoto = 1,   //拍照
        LoadPhoto = 2,   //选择图片
    }

    public Action<string> uploadFinishCallback;    //上传成功后的回调方法

    string managerObjPath = "GameManager/Managers";
    int faceMaxSize = 20;    //头像以M为单位大小限制
    int photoMaxSize = 20;   //照片以M为单位大小限制
    string uploadURL = string.Empty;    //图片上传URL
    int albumPhotoCacheTime = -1;   //缓存的过期时间（秒）
    int faceImageCacheTime = -1;   //头像缓存的过期时间（秒）
    int announcePhotoCacheTime = -1;   //公告图片缓存过期时间（秒）

    int radioFaceImageCacheTime = -1;   //广播站头像缓存过期时间（秒）
    int radioBgPhotoCacheTime = -1;   //广播站背景缓存过期时间（秒）

    /// <summary>
    /// Size limits come from row 1 of SpaceConfig, and each cache time comes from the default
    /// column of its GameConfig row.
    /// </summary>
    protected override void InitAwake()
    {
        Data mSpaceData = DataListManager.inst.GetData("SpaceConfig", 1);
        faceMaxSize = mSpaceData.GetInt("faceMaxSize");
        photoMaxSize = mSpaceData.GetInt("photoMaxSize");

        DataList dataList = DataListManager.inst.GetDataList("GameConfig");
        albumPhotoCacheTime = dataList.Get("AlbumPhotoCacheTime").GetInt("default");
        faceImageCacheTime = dataList.Get("FaceImageCacheTime").GetInt("default");
        announcePhotoCacheTime = dataList.Get("AnnouncePhotoCacheTime").GetInt("default");
    }
 
    //从相册选择图片
    public void PickPhoto(string uploadURL)
    {
        PickPhoto(null, uploadURL);
    }
    //从相册上传图片
    public void PickPhoto(Action<string> func, string uploadURL, bool isUpFace = false, PickType pickType = PickType.Default)
    {
        // The callback and URL are kept until the reply. A second pick before then replaces both,
        // so the first reply uses the newer ones.
        uploadFinishCallback = func;
        this.uploadURL = uploadURL;
        // Face uploads use faceMaxSize and everything else uses photoMaxSize; the value is passed
        // on to the plugin.
        int size = isUpFace ? faceMaxSize : photoMaxSize;

        // When PhoneNativeUtil.GetPhoneRawSize reports 1 or less, only a floating tip is shown and
        // no plugin call is made.
        if (PhoneNativeUtil.GetPhoneRawSize() <= 1)
        {
            EventManager.Dispatch("Floating_Tips", "android_not_pick_photo"); 
            return;
        }

        // Outside Android, this method does nothing beyond storing the callback and URL.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (jo == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.ixlenor.picturetool.PluginPicCut");
                jo = jc.CallStatic<AndroidJavaObject>("getInstance", new object[] { gameObject.name, ZooUtil.GetCachePath() });
            }
            jo.Call("startPicCut", new object[] { size, (int)pickType });
        }
    }

    /// <summary>
    /// 从相册选择图片 安卓端回调时才应用
    /// </summary>
    public void PickPhotoCallback(string path)
    {
        // With no stored URL, the upload is skipped and the callback is not invoked.
        if (string.IsNullOrEmpty(uploadURL)) return;

        CustomSingleton<HttpPostGetManager>.inst.SendPostWithUrlUidPath(uploadURL, PLAYER.faceUrl, path, uploadFinishCallback);
    }

    /// <summary>
    /// 加载相册图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="fileName"></param>
    /// <param name="uid"></param>
    /// <param name="imageType">附件类型，1为小图，2为大图</param>
    /// <param name="callback"></param>
    public void LoadAlbumPhoto(string url, string fileName, int uid, int imageType, Action<Texture2D> callback = null)
    {
        if (string.IsNullOrEmpty(url)) return;

        string path = string.Empty;
        // imageType 1 caches under Album/uid, and any other value caches under AlbumBig/uid.
        if (imageType == 1)
        {
            path = string.Format("{0}/Album/{1}", ZooUtil.GetCachePath(), uid);
        }
        else
        {
            path = string.Format("{0}/AlbumBig/{1}", ZooUtil.GetCachePath(), uid);
        }

        // Creates the cache folder if it is missing before handing it to the download helper.
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        CustomSingleton<HttpPostGetManager>.inst.DownloadImageOrLoadCache(url, path, fileName, callback, albumPhotoCacheTime, false);
    }

    /// <summary>
    /// 加载头像图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="faceUrl"></param>
    /// <param name="isNewIcon">SOS会同时下发两个头像信息，扩展老的头像index（头像是10000以下的整数，原有逻辑是头像#后面为#加全路径）。
    /// 所以添加isNewIcon区分是否为新的头像信息</param>
    /// <param name="callback"></param>
    public void LoadFaceImage(string url, string faceUrl, bool isNewIcon, Action<Texture2D> callback = null)
    {
        if (string.IsNullOrEmpty(url)) return;

        // Face images are stored under FaceIcon/faceUrl, and the file inside is also named
        // faceUrl.
        string path = string.Format("{0}/FaceIcon/{1}", ZooUtil.GetCachePath(), faceUrl);
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        CustomSingleton<HttpPostGetManager>.inst.DownloadImageOrLoadCache(url, path, faceUrl, callback, faceImageCacheTime, isNewIcon);
    }

    /// <summary>
    /// 加载公告图片
    /// </summary>
    public void LoadAnnouncePhoto(string url, string fileName, Action<Texture2D> callback = null)
    {
        if (string.IsNullOrEmpty(url)) return;

        // All announcement images share one folder and differ only by fileName.
        string path = string.Format("{0}/Album/announcement", ZooUtil.GetCachePath());

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        CustomSingleton<HttpPostGetManager>.inst.DownloadImageOrLoadCache(url, path, fileName, callback, announcePhotoCacheTime, false);
    }

    //仟变记录的图片加载
    public void LoadAlbumPhotoImage(string url, string faceUrl, bool isNewIcon, Action<Texture2D> callback = null)
    {
        if (string.IsNullOrEmpty(url)) return;

        string path = string.Format("{0}/AlbumPhoto/{1}", ZooUtil.GetCachePath(), faceUrl);
        Debug.Log("保存头像路径 " + path);

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        CustomSingleton<HttpPostGetManager>.inst.DownloadImageOrLoadCache(url, path, faceUrl, callback, albumPhotoCacheTime, isNewIcon);
    }

    /// <summary>
    /// 从指定磁盘目录删除头像文件
    /// </summary>
    /// <param name="uid">Uid.</param>
    public void DeleteFaceImageCache(int uid)
    {
        // Matches the FaceIcon layout used by LoadFaceImage when faceUrl is the uid. A missing
        // file is ignored.
        string tmpFilePath = string.Format("{0}/FaceIcon/{1}/{2}", ZooUtil.GetCachePath(), uid, uid);
        if (File.Exists(tmpFilePath))
        {
            File.Delete(tmpFilePath);
            return;
        }
    }
}
