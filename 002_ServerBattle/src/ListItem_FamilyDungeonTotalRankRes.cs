/*
 * Fills one row of the family dungeon total-damage ranking from a DamageInfo record, with the same
 * rank, medal, frame and portrait rules as the single-damage row. The damage text uses the
 * total-damage template, and an empty-name slot shows the note and clears only the portrait
 * material. Awake runs InitWidgets so the lookups exist when Init is called.
 */
using System.Collections.Generic;
using UnityEngine;
public class ListItem_FamilyDungeonTotalRankRes : MonoBehaviour
{
    Dictionary<string, UILabel> labelDic;
    Dictionary<string, UISprite> spriteDic;
    UITexture myTexture;
    int targetID;
    FamilyDungeonManager.DamageInfo mInfo;

    Color no1NameColor = new Color(0.9f, 0.85f, 0.25f);
    Color no2NameColor = new Color(0.93f, 0.93f, 0.93f);
    Color no3NameColor = new Color(0.91f, 0.78f, 0.6f);
    Color nameColor = new Color(0.37f, 0.33f, 0.29f);
    Vector3 customIconPos = new Vector3(-121f, -3f, 0);
    Vector3 defaultIconPos = new Vector3(-119.33f, 4.15f, 0f);
    public FamilyDungeonManager.DamageInfo Info
    {
        get { return mInfo; }
    }

    void Awake()
    {
        InitWidgets();
    }

    public void Init(FamilyDungeonManager.DamageInfo info)
    {
        mInfo = info;
        int rank = mInfo.Rank;
        if (rank > 10000)
            labelDic["Rank"].text = TEXT.LABEL("JJCRankBeyond");
        else
            labelDic["Rank"].text = rank.ToString();
        // Example: rank 2 gives alpha 1 with jjc_img_no2 and no2Bg; rank 7 gives alpha 0, an empty
        // sprite name and itembg.
        spriteDic["Rank"].alpha = rank <= 3 ? 1 : 0;
        spriteDic["Rank"].spriteName = rank == 1 ? "jjc_img_no1" :
            (rank == 2 ? "jjc_img_no2" :
            (rank == 3 ? "jjc_img_no3" : ""));
        spriteDic["Bg"].spriteName = rank == 1 ? "no1Bg" :
            (rank == 2 ? "no2Bg" :
            (rank == 3 ? "no3Bg" : "itembg"));

        string iconSpriteName = rank == 1 ? "HeadFrame_No1" :
            (rank == 2 ? "HeadFrame_No2" :
            (rank == 3 ? "HeadFrame_No3" : "iconBg"));
        // Top three frames get 100 by 87; lower ranks keep the frame's existing size.
        if (rank == 1 || rank == 2 || rank == 3)
        {
            spriteDic["IconBg"].SetDimensions(100, 87);
        }
        spriteDic["IconBg"].spriteName = iconSpriteName;

        labelDic["Rank"].alpha = rank <= 3 ? 0 : 1;
        labelDic["Rank"].text = rank.ToString();

        // An empty name marks an unfilled slot: the text is blanked and the head frame hidden.
        if (mInfo.Name == string.Empty)
        {
            labelDic["Name"].text = string.Empty;
            labelDic["Damage"].text = string.Empty;
            labelDic["Note"].gameObject.SetActive(true);
            spriteDic["IconBg"].gameObject.SetActive(false);
            myTexture.material = null;
        }
        else
        {
            labelDic["Name"].text = mInfo.Name;
            labelDic["Damage"].text = string.Format(TEXT.LABEL("FamilylDungeonMTotal"), mInfo.Damage);
            labelDic["Note"].gameObject.SetActive(false);
            spriteDic["IconBg"].gameObject.SetActive(true);
            if (string.IsNullOrEmpty(mInfo.faceUrl))
            {
                myTexture.transform.localPosition = defaultIconPos;
                myTexture.SetDimensions(128, 128);
            }
            else
            {
                myTexture.transform.localPosition = customIconPos;
                myTexture.SetDimensions(112, 112);
            }
            // Size and position set above depend only on whether the face URL is empty; both the
            // URL and the Hud value are handed to the icon manager.
            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myTexture, mInfo.faceUrl, mInfo.Hud);
        }
    }

    void InitWidgets()
    {
        labelDic = UI.GetUIElement<UILabel>(transform);
        spriteDic = UI.GetUIElement<UISprite>(transform);
        myTexture = transform.Find("Texture").GetComponent<UITexture>();
    }

    void TargetDetail(GameObject go)
    {
    }
}
