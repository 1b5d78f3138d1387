using System;
using UnityEngine;

/// <summary>
/// Player portraits: a custom face photo downloaded from its url (cached on disk), or the job's
/// default portrait when the player has none; also hands a freshly picked photo to the change
/// icon panel for preview.
/// </summary>
public class ChangeIconManager : Singleton<ChangeIconManager>
{
    // Seconds a downloaded face stays valid in the disk cache.
    private const int CacheSeconds = 3600;

    /// <summary>
    /// Shows the portrait: the face at faceUrl, else the default portrait hudIcon. callback gets
    /// the downloaded face; isNewIcon skips the cache (the player has just changed the face).
    /// </summary>
    public void UpdateFaceIcon(UITexture texture, string faceUrl, string hudIcon, Action<Texture2D> callback = null, bool isNewIcon = false)
    {
        if (string.IsNullOrEmpty(faceUrl))
        {
            if (!string.IsNullOrEmpty(hudIcon))
            {
                texture.mainTexture = null;
                texture.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/pc/" + hudIcon, typeof(Material)) as Material;
            }
            return;
        }
        string name = faceUrl.Substring(faceUrl.LastIndexOf('/') + 1);
        string path = Application.persistentDataPath + "/Face";
        CustomSingleton<HttpPostGetManager>.inst.DownloadImageOrLoadCache(faceUrl, path, name, tex =>
        {
            if (texture != null && tex != null)
            {
                texture.material = null;
                texture.mainTexture = tex;
            }
            if (callback != null)
                callback(tex);
        }, CacheSeconds, isNewIcon);
    }

    /// <summary>A photo the player has just picked, shown on the change icon panel.</summary>
    public void FaceIconPreview(Texture2D texture)
    {
        UI.GetPanel<Panel_ChangeIcon>().FaceIconPreview(texture);
    }
}
