using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The marriage certificate: the wedding time, the spouse (name, portrait, lover card), the
/// couple's happiness, the wedding gift (opened once) and the way to divorce.
/// </summary>
public class Panel_MarriageCertificate : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    UITexture mLoverIcon;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_MarriageCertificate>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mLoverIcon = transform.Find("Texture_Lover").GetComponent<UITexture>();
        UIEventListener.Get(mSprites["Gift"].gameObject).onClick = OnGiftClick;
        UIEventListener.Get(mSprites["Divorce"].gameObject).onClick = OnDivorceClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }

    /// <summary>thumbUrl: the spouse's default portrait; faceUrl: the spouse's own photo, if any.</summary>
    public void Init(string weddingTime, string loverCardID, string thumbUrl, int happinessValue, bool isGiftBagAlreadyOpen, string loverName, string faceUrl)
    {
        mLabels["Time"].text = weddingTime;
        mLabels["LoverName"].text = loverName;
        mLabels["CardID"].text = loverCardID;
        mLabels["Happiness"].text = happinessValue.ToString();
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(mLoverIcon, faceUrl, thumbUrl);
        ShowGiftCanOpen(!isGiftBagAlreadyOpen);
    }

    /// <summary>The wedding gift can still be opened.</summary>
    public void ShowGiftCanOpen(bool enable)
    {
        mSprites["Gift"].spriteName = enable ? "btn_new_red" : "btn_new_gray";
        mSprites["Gift"].collider.enabled = enable;
    }

    void OnGiftClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        WeddingManager.inst.GetMarriageGift();
    }

    void OnDivorceClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        WeddingManager.inst.ShowDivorceConfirmPanel();
    }

    void OnCloseClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
    }
}
