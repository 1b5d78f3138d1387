/*
 * Shows one family dungeon tile: a texture, a name, a line sprite, a lock, pass or in-progress
 * marker, and a red dot for unclaimed rewards. OnInvalidate draws the tile from a DungeonInfo and
 * binds clicks according to its stat. Clicks and red-dot checks go to the FamilyDungeonManager
 * instance taken in Awake, whose Infos are looked up by the dungeon ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_FamilyDungeonItem : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform mLock;
    private Transform mProcess;
    private Transform mPass;
    private Transform mRest;
    private Transform mOutput;
    private DungeonInfo mInfo;
    private UITexture myTexture;
    private FamilyDungeonManager mManager;

    public int Index;

    public DungeonInfo Info
    {
        get { return mInfo; }
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        myTexture = transform.GetComponentInChildren<UITexture>();
        mLock = transform.FindChild("Lock");
        mPass = transform.FindChild("Pass");
        mProcess = transform.FindChild("Process");
        mManager = FamilyDungeonManager.Inst;
    }

    /// <summary>
    /// The line sprite and red dot are reset first, so a reused tile does not keep the previous
    /// stat's look. Any stat other than Lock, Processing and UnLock keeps only these defaults.
    /// </summary>
    public void OnInvalidate(DungeonInfo info, int index)
    {
        mInfo = info;
        Index = index;
        Texture2D texture = Singleton<ResManager>.inst.ResLoad(mInfo.Altas, typeof(Texture2D)) as Texture2D;
        myTexture.mainTexture = texture;

        mLabels["Name"].text = mInfo.Name;
        // The click is bound first and removed again only for locked tiles.
        UIEventListener.Get(myTexture.gameObject).onClick = OnClickImg;
        mSprites["Line"].spriteName = "title_bg1";
        mSprites["Red"].gameObject.SetActive(false);
        if (mInfo.DungeonStat == DungeonInfo.Stat.Lock)
        {
            mLock.gameObject.SetActive(true);
            mPass.gameObject.SetActive(false);
            mProcess.gameObject.SetActive(false);
            UIEventListener.Get(myTexture.gameObject).onClick = null;
        }
        else if (mInfo.DungeonStat == DungeonInfo.Stat.Processing)
        {
            mLock.gameObject.SetActive(false);
            mPass.gameObject.SetActive(false);
            mProcess.gameObject.SetActive(true);
            mSprites["Line"].spriteName = "title_bg3";
        }
        else if (mInfo.DungeonStat == DungeonInfo.Stat.UnLock)
        {
            mLock.gameObject.SetActive(false);
            mPass.gameObject.SetActive(true);
            mProcess.gameObject.SetActive(false);
            // Here the red dot depends only on RewardGot. UpdateRedEvent below also hides it while
            // MTotalDamage is 0.
            if (mManager.Infos[mInfo.ID].RewardGot)
            {
                mSprites["Red"].gameObject.SetActive(false);
            }
            else
                mSprites["Red"].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only UnLock tiles are touched. The dot shows when the reward has not been got and the damage
    /// is non-zero.
    /// </summary>
    public void UpdateRedEvent()
    {
        if(mInfo.DungeonStat == DungeonInfo.Stat.UnLock)
        {
            if (mManager.Infos[mInfo.ID].RewardGot)
                mSprites["Red"].gameObject.SetActive(false);
            else if (mManager.Infos[mInfo.ID].MTotalDamage == 0)
                mSprites["Red"].gameObject.SetActive(false);
            else
                mSprites["Red"].gameObject.SetActive(true);
        }
    }
    private bool CheckUnlock()
    {
        bool result = false;

        result = mInfo.CanEnter;

        return result;
    }
    /// <summary>
    /// UnLock and Processing tiles both ask the manager for the dungeon's info. Locked tiles never
    /// get this handler.
    /// </summary>
    private void OnClickImg(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        if (mInfo.DungeonStat == DungeonInfo.Stat.UnLock)
        {
            mManager.RequestDungeonInfo(mInfo.ID);
        }
        else if (mInfo.DungeonStat == DungeonInfo.Stat.Processing)
        {
            mManager.RequestDungeonInfo(mInfo.ID);
        }
    }

    private void MessageBoxCallback(bool isYes)
    {
        if (isYes)
            UI.GetPanel<Panel_FamilyDungeonItem>().OnAddClick(null);
    }

    /// <summary>
    /// Refreshes the family dungeon counter before reading it, and returns false when it is zero or
    /// below.
    /// </summary>
    private bool CheckRestTime()
    {
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_FAMILY_DUNGEON);
        bool result = true;

        if (PLAYER.Currrencise[CurrenciesType.FamilyDungeon] <= 0)
            result = false;

        return result;
    }

}
