/*
 * Lets the player swap their face icon between the default hudIcon and a custom photo, both on the
 * panel and on the server. A choice made here is only a preview until Confirm acts on it. Album
 * and camera buttons start picking at once if a face URL exists; otherwise they ask the server for
 * one and record that they did. While the panel is open it listens for OnUpAlbum, OnDownAlbum and
 * OnDefaultIcon events. Those events start the pick, show the uploaded face, or restore the
 * default icon and close the panel.
 */
using System.Collections.Generic;
using LitJson;
using CustomEventSystem;
using UnityEngine;
using DataProperty;
using static NET;


public class Panel_ChangeIcon : IPanel
{
    /// <summary>
    /// Label and sprite lookups filled from this panel's children by UI.GetUIElement; the button
    /// wiring indexes mSprites by child name, so Confirm, Cancel, Default, AlbumBtn, PhotoBtn and
    /// Mask must each exist.
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Shown while an upload is in flight; hidden again by a Mask click, by OnDownAlbum, or when
    /// OnChangeIcon finds a saved face URL.
    /// </summary>
    private GameObject upLoadingNode;
    private UITexture defaultIcon;
    private UITexture customIcon;

    /// <summary>
    /// Row 1 of UrlConfig; its upFace string is the upload target handed to the photo picker.
    /// </summary>
    private Data urlConfig;
    /// <summary>
    /// Pending choice that Confirm acts on: Defaulta after Default, Custom after FaceIconPreview,
    /// back to Start once Confirm or Cancel handles it.
    /// </summary>
    private ChangeIconType changeIconType = ChangeIconType.Start;
    /// <summary>
    /// Remembers camera versus album so that OnUpAlbum, which may run later from the OnUpAlbum
    /// event, picks from the matching source.
    /// </summary>
    private bool isOnPhoto = false;
    /// <summary>
    /// Set when a face URL had to be requested for a player without one; Cancel then sends
    /// SendUnuseFaceUrl instead of just closing. Cleared on close.
    /// </summary>
    private bool isStarCustom = false;

    public enum ChangeIconType
    {
        Start = 0,
        Defaulta = 1,
        Custom = 2,
    }


    //=============================================================================
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ChangeIcon>(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        urlConfig = DataListManager.inst.GetData("UrlConfig", 1);

        upLoadingNode = transform.FindChild("Uploading").gameObject;
        defaultIcon = transform.FindChild("Sprite_ContentBg/Texture_DefaultIcon").GetComponent<UITexture>();
        customIcon = transform.FindChild("Sprite_ContentBg/Sprite_IconBg/Texture_Icon").GetComponent<UITexture>();

        // Shows the player's current face before any button can change it.
        OnChangeIcon();

        UIEventListener.Get(mSprites["Confirm"].gameObject).onClick = OnConfirm;
        UIEventListener.Get(mSprites["Cancel"].gameObject).onClick = OnCancel;
        UIEventListener.Get(mSprites["Default"].gameObject).onClick = OnDefault;
        UIEventListener.Get(mSprites["AlbumBtn"].gameObject).onClick = OnAlbumBtn;
        UIEventListener.Get(mSprites["PhotoBtn"].gameObject).onClick = OnPhotoBtn;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnMask;
    }

    protected override void OnOpen()
    {
        // These listeners exist only while the panel is open; OnClose removes the same three
        // handlers.
        EventManager.AddListener("OnUpAlbum", OnUpAlbum);
        EventManager.AddListener("OnDownAlbum", OnDownAlbum);
        EventManager.AddListener("OnDefaultIcon", OnDefaultIcon);
    }

    protected override void OnClose()
    {
        isStarCustom = false;
        EventManager.RemoveListener("OnUpAlbum", OnUpAlbum);
        EventManager.RemoveListener("OnDownAlbum", OnDownAlbum);
        EventManager.RemoveListener("OnDefaultIcon", OnDefaultIcon);
    }
    #region Button事件
    /// <summary>
    /// 确认按钮
    /// </summary>
    /// <param name="obj"></param>
    void OnConfirm(GameObject obj)
    {
        // Custom sends the previewed image through HttpPostGetManager and shows the uploading
        // node. Defaulta asks the server to stop using the custom face. In Start, nothing happens.
        if(changeIconType == ChangeIconType.Custom)
        {
            changeIconType = ChangeIconType.Start;
            upLoadingNode.SetActive(true);
            CustomSingleton<HttpPostGetManager>.inst.OnSendPost();
        }else if (changeIconType == ChangeIconType.Defaulta)
        {
            changeIconType = ChangeIconType.Start;
            GAME_REQ.SendUnuseFaceUrl();
        }
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    /// <param name="obj"></param>
    void OnCancel(GameObject obj)
    {
        // Drops any pending post first. If a face URL was requested during this visit and a choice
        // is pending, the server is told to stop using the face instead of restoring the display
        // and hiding here.
        CustomSingleton<HttpPostGetManager>.inst.Reset();
        if(changeIconType != ChangeIconType.Start && isStarCustom)
        {
            changeIconType = ChangeIconType.Start;
            GAME_REQ.SendUnuseFaceUrl();
        }else
        {
            changeIconType = ChangeIconType.Start;
            OnChangeIcon();
            SetVisible(false);
        }
    }

    /// <summary>
    /// 默认按钮
    /// </summary>
    /// <param name="obj"></param>
    void OnDefault(GameObject obj)
    {
        // Only a preview. The default icon is drawn from the actor's hudIcon, and nothing is sent
        // until Confirm.
        changeIconType = ChangeIconType.Defaulta;
        customIcon.mainTexture = null;
        defaultIcon.enabled = true;
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(defaultIcon, null, PLAYER.CurrentActorInfo.hudIcon);
    }

    /// <summary>
    /// 相册选照片
    /// </summary>
    /// <param name="obj"></param>
    void OnAlbumBtn(GameObject obj)
    {
        isOnPhoto = false;
        // With no face URL, the server is asked for one and picking waits; with one, picking
        // starts at once.
        if(string.IsNullOrEmpty(PLAYER.faceUrl))
        {
            GAME_REQ.SendFaceUrl();
            isStarCustom = true;
        }else
        {
            OnUpAlbum();
        }
    }

    /// <summary>
    /// 拍照选
    /// </summary>
    /// <param name="obj"></param>
    void OnPhotoBtn(GameObject obj)
    {
        isOnPhoto = true;
        if (string.IsNullOrEmpty(PLAYER.faceUrl))
        {
            GAME_REQ.SendFaceUrl();
            isStarCustom = true;
        }
        else
        {
            OnUpAlbum();
        }
    }

    /// <summary>
    /// 遮罩
    /// </summary>
    /// <param name="obj"></param>
    void OnMask(GameObject obj)
    {
        upLoadingNode.SetActive(false);
    }
    #endregion

    #region 回调
    /// <summary>
    /// Parses the picker's JSON reply. Only code 1 leads to SendUpLoadFace; any other code or a
    /// null parse leaves the panel unchanged.
    /// </summary>
    public void UpAlbumCallBack(string photoData)
    {
        Debug.Log("photoData: " + photoData);
        PhotoData pData = JsonMapper.ToObject<PhotoData>(photoData);
        if (pData != null)
        {
            if(pData.code == 1)
            {
                defaultIcon.enabled = false;
                GAME_REQ.SendUpLoadFace();
            }
        }
    }
    #endregion

    /// <summary>
    /// 默认界面初始化
    /// </summary>
    void OnChangeIcon()
    {
        // An empty URL shows the default icon from hudIcon; otherwise the stored face is loaded
        // into the custom texture.
        string faceUrl = PLAYER.faceUrl;
        if (string.IsNullOrEmpty(faceUrl))
        {      
            customIcon.mainTexture = null;
            defaultIcon.enabled = true;
            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(defaultIcon, faceUrl, PLAYER.CurrentActorInfo.hudIcon);
        }else
        {
            defaultIcon.enabled = false;
            upLoadingNode.SetActive(false);
            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(customIcon, faceUrl, PLAYER.CurrentActorInfo.hudIcon);
        }
    }

    /// <summary>
    /// Runs both from direct calls and from the OnUpAlbum event; the argument is ignored.
    /// </summary>
    void OnUpAlbum(object game = null)
    {
        if(isOnPhoto)
        {
            CustomSingleton<PhotoPickManager>.inst.PickPhoto(UpAlbumCallBack, urlConfig.GetString("upFace"), true, PhotoPickManager.PickType.TakePhoto);
        }else
        {
            CustomSingleton<PhotoPickManager>.inst.PickPhoto(UpAlbumCallBack, urlConfig.GetString("upFace"), true, PhotoPickManager.PickType.LoadPhoto);
        }
    }

    /// <summary>
    /// Handles OnDownAlbum. It loads the saved face into the custom texture and refreshes the icon
    /// on Panel_PlayerInfoSimple. The panel hides when ChangeIconManager invokes
    /// OnDownAlbumCallBack.
    /// </summary>
    void OnDownAlbum(object game = null)
    {
        defaultIcon.enabled = false;
        upLoadingNode.SetActive(false);
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(customIcon, PLAYER.faceUrl, null, OnDownAlbumCallBack, true);
        UI.GetPanel<Panel_PlayerInfoSimple>().InitPlyaer_HudIcon(null, true);
    }

    /// <summary>
    /// Handles OnDefaultIcon. It switches this panel and Panel_PlayerInfoSimple back to the
    /// hudIcon, then closes.
    /// </summary>
    void OnDefaultIcon(object game = null)
    {
        customIcon.mainTexture = null;
        defaultIcon.enabled = true;
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(defaultIcon, PLAYER.faceUrl, PLAYER.CurrentActorInfo.hudIcon);
        UI.GetPanel<Panel_PlayerInfoSimple>().InitPlyaer_HudIcon(PLAYER.CurrentActorInfo.hudIcon, false);
        SetVisible(false);
    }

    void OnDownAlbumCallBack(Texture2D texture)
    {
        // The message is drawn two depths above the enclosing UIPanel so it shows over this panel.
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);

        UI.FloatingBox(TEXT.MESSAGE("UpLoadFace"), panel.depth + 2);
        SetVisible(false);
    }

    /// <summary>
    /// Called from outside with the chosen image; marking the choice Custom makes the next Confirm
    /// upload it.
    /// </summary>
    public void FaceIconPreview(Texture2D texture)
    {
        changeIconType = ChangeIconType.Custom;
        defaultIcon.enabled = false;
        customIcon.mainTexture = texture;
    }

}

/// <summary>
/// Shape of the picker's JSON reply as read by JsonMapper; only code 1 is acted on.
/// </summary>
class PhotoData
{
    public int code;
    public string message;
    public string fileName;
}
