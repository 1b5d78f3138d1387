/*
 * One entry tile on the battle-entry panel. Type picks which counters it shows and what its click
 * opens, and Enable toggles its collider and disabled overlay through OnInvalidate. Counters
 * refresh on invalidate and on Panel_Arena.OnShowFightRec. Every click closes Panel_BattleEntry
 * and then fires the shared GuideDoneList callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_BattleEntryItem : MonoBehaviour
{
    public int Type;
    public bool Enable;
    /// <summary>
    /// Static, so one Done callback is shared by all entry tiles.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private Transform mEnable;
    private Transform mDisable;
    private UITexture myTexture;

    private void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        myTexture = GetComponentInChildren<UITexture>();

        mEnable = transform.FindChild("Enable");
        mDisable = transform.FindChild("Disable");

        UIEventListener.Get(myTexture.gameObject).onClick += OnClickImg;
        // Subscribes to a static event so the arena counters refresh whenever fight records are
        // shown.
        Panel_Arena.OnShowFightRec += UpdateInfo;
    }

    public void OnInvalidate()
    {
        // Skips tiles that lack the Enable/Disable children, before any widget is touched.
        if (mEnable == null || mDisable == null)
            return;

        myTexture.collider.enabled = Enable;

        if (Enable)
        {
            mDisable.gameObject.SetActive(false);
            UpdateInfo();
        }
        else
        {
            mDisable.gameObject.SetActive(true);
        }
    }

    private void UpdateInfo()
    {
        // Type 1 shows the wonderland remaining count. Type 2 shows arena challenges left and the
        // current rank, and lights "Event" when the rank has dropped. Other types show nothing.
        switch (Type)
        {
            case 1:
                mLabels["WonderLandRestVal"].text = PLAYER.WondLandRestTime.ToString();
                break;
            case 2:
                mLabels["JJCRestVal"].text = PLAYER.challengeCnt.ToString();
                mLabels["CurPosVal"].text = PLAYER.rank.ToString();
                mSprites["Event"].enabled = PLAYER.isRankGoDown;
                break;
        }
    }

    private void OnClickImg(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        // Types 0 and 3 do nothing here beyond closing the entry panel.
        switch (Type)
        {
            case 0:
                break;
            case 1:
                UI.SetVisiblePanel<Panel_WonderLandMap>(true, false);
                UI.GetPanel<Panel_WonderLandMap>().Invalidate();
                break;
            case 2:
                PLAYER.CheckEnableJJC();
                break;
            case 3:
                break;
        }
        UI.SetVisiblePanel<Panel_BattleEntry>(false, false);
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
    }
}
