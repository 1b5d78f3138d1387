/*
 * Represents one stage toggle in a stage list. Init takes a DungeonMap, an open flag and a mode.
 * It then either shows the title, the passed/total stars and the event mark for that mode, or
 * shows the lock sprites and sets IsLock. When the attached UIToggle turns on, the Select sprite
 * appears and the enclosing Panel_DungeonStage is told through OnStageChanged; turning off only
 * hides Select.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_DungeonStages : MonoBehaviour
{

    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;

    private Transform mOpen = null;
    private Transform mLock = null;
    private Transform mLockBg = null;
    private DungeonMap mMap;

    private UIToggle mTog = null;

    public bool IsLock
    {
        get;
        set;
    }

    public DungeonMap Info
    {
        get
        {
            return mMap;
        }
    }

    /// <summary>
    /// This reads mMap, so Init must have run before it is used.
    /// </summary>
    public int UnLockLevel
    {
        get
        {
            return mMap.UnlockLevel;
        }
    }


    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mOpen = transform.FindChild("Open");

        // Lock and LockBg are taken from the sprite lookup, so both must be named UISprite
        // children.
        mLock = mSprites["Lock"].transform;
        mLockBg = mSprites["LockBg"].transform;

        mTog = GetComponent<UIToggle>();
    }


    public void Init(DungeonMap map, bool isOpen, int mode)
    {
        mMap = map;

        if (isOpen)
        {
            mOpen.gameObject.SetActive(true);
            mLock.gameObject.SetActive(false);
            mLockBg.gameObject.SetActive(false);
            mSprites["Event"].enabled = false;

            mLabels["Title"].text = mMap.Title;
            // Stars are shown as passed/total for the given mode; for example, 7 passed of 9 shows
            // "7/9".
            mLabels["Star"].text = mMap.GetPassedStar(mode) + "/" + mMap.GetTotalStar(mode);

            if (mMap.IsHaveEvent(mode))
            {
                mSprites["Event"].enabled = true;
            }
            else
            {
                mSprites["Event"].enabled = false;
            }

            // IsLock is set here and in the locked branch, so it reflects the last Init call.
            IsLock = false;
        }
        else
        {
            mOpen.gameObject.SetActive(false);
            mLock.gameObject.SetActive(true);
            mLockBg.gameObject.SetActive(true);

            IsLock = true;
        }
    }

    private void UpdateEvent()
    {
    }

    public void OnTogChanged()
    {

        // Acts only when the toggle being changed is this item's own.
        if (UIToggle.current == mTog)
        {
            if (mTog.value)
            {
                mSprites["Select"].enabled = true;
                Panel_DungeonStage panel = NGUITools.FindInParents<Panel_DungeonStage>(gameObject);
                // The stage panel is notified only on the switch to on, and it receives this item.
                panel.OnStageChanged(this);
            }
            else
            {
                mSprites["Select"].enabled = false;
            }
        }
    }
}
