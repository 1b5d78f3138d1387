/*
 * Shows one team dungeon tile from a DungeonInfo. When the tile can be entered, it shows the
 * texture, the name and an Enter marker. When it cannot, it shows a Disable cover with the
 * required level and an alternate name label. Clicking an enterable tile fires the shared guide
 * callback and asks TeamManager for the team type list of the dungeon's scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_TeamDungeonItem : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform mEnable;
    private Transform mDisable;
    private Transform mRest;
    private Transform mOutput;
    private DungeonInfo mInfo;
    private UITexture myTexture;

    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    public int Index;


    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        myTexture = transform.GetComponentInChildren<UITexture>();
        mEnable = transform.FindChild("Enable");
        mDisable = transform.FindChild("Disable");
    }

    public void OnInvalidate(DungeonInfo info, int index)
    {
        mInfo = info;
        Index = index;
        Texture2D texture = Singleton<ResManager>.inst.ResLoad(mInfo.Altas, typeof(Texture2D)) as Texture2D;
        myTexture.mainTexture = texture;
        // CheckUnlock just returns mInfo.CanEnter, so the tile follows that flag rather than
        // testing the level itself.
        if (!CheckUnlock())
        {
            mDisable.gameObject.SetActive(true);
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), mInfo.LevelReq);
            mLabels["Name1"].text = mInfo.Name;
            mLabels["Name"].enabled = false;
            // Enter is hidden by setting its alpha to 0 rather than by deactivating it, and the
            // click handler is removed.
            mSprites["Enter"].alpha = 0.0f;
            UIEventListener.Get(myTexture.gameObject).onClick = null;
        }
        else
        {
            mDisable.gameObject.SetActive(false);
            mLabels["Name"].enabled = true;
            mLabels["Name"].text = mInfo.Name;
            mSprites["Enter"].alpha = 1.0f;
            UIEventListener.Get(myTexture.gameObject).onClick = OnClickImg;
        }
    }

    bool CheckUnlock()
    {
        bool result = false;

        result = mInfo.CanEnter;

        return result;
    }

    private void OnClickImg(GameObject go)
    {
        // When the tile sits under the guide mask clone, Panel_TeamDungeonItem's isUpdate is set
        // before the guide callback fires.
        if (transform.parent.name == "Panel_GuideMask(Clone)")
            UI.GetPanel<Panel_TeamDungeonItem>().isUpdate = true;
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
        // SetTeamType is called before GetTeamTypeList, both with the scene ID.
        TeamManager.SetTeamType(mInfo.SceneID);
        TeamManager.GetTeamTypeList(mInfo.SceneID);
    }
    private void GetTeamTypeList(Actor actor)
    {
    }
    /// <summary>
    /// Refreshes both team timers, then returns false when the counter for TeamNormal1, 2 or 3 is
    /// zero or below. Any other dungeon type returns true.
    /// </summary>
    bool CheckRestTime()
    {
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);
        bool result = true;
        if (mInfo.DungeonType == (int)PLAYER.DungeonType.TeamNormal1)
        {
            if (PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_1] <= 0)
                result = false;
        }
        else if (mInfo.DungeonType == (int)PLAYER.DungeonType.TeamNormal2)
        {
            if (PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_2] <= 0)
                result = false;
        }
        else if (mInfo.DungeonType == (int)PLAYER.DungeonType.TeamNormal3)
        {
            if (PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_3] <= 0)
                result = false;
        }

        return result;
    }

}
