/*
 * Shows one page of dungeon map buttons and opens a stage panel for a clicked area. Awake collects
 * the page's buttons. SetMode or OnInvalidate then fits each button to an entry of
 * PLAYER.DungeonMapInfo: entries past the end are hidden, locked areas are grayed, and open areas
 * are labelled with their stars. A click turns the button back into its area, checks the unlock
 * level, then opens Panel_DungeonStage. PageIndex must be set before the map is drawn.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One page of the dungeon world map: its background texture and a button per map area
/// ("Stage1"...), numbered on from the areas of the pages before it. An open area shows its title
/// and the stars won in the page's mode; a click opens Panel_DungeonStage on that area.
/// </summary>
public class ScrollViewItem_DungeonMap : MonoBehaviour
{
    public int PageIndex;

    protected Panel_DungeonMap.Mode mMode = Panel_DungeonMap.Mode.Normal;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    UITexture mTexture;
    List<GameObject> mStageBtns = new List<GameObject>();

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mTexture = GetComponentInChildren<UITexture>(true);
        // Buttons are taken in order Stage1, Stage2... and the loop stops at the first missing
        // number, so list index i is always sprite "Stage" + (i + 1).
        for (int i = 1; mSprites.ContainsKey("Stage" + i); i++)
        {
            GameObject btn = mSprites["Stage" + i].gameObject;
            UIEventListener.Get(btn).onClick = OnStageClick;
            mStageBtns.Add(btn);
        }
    }

    public void UpdateTexture()
    {
        mTexture.mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/DungeonMap/map_" + (PageIndex + 1), typeof(Texture)) as Texture;
    }

    public void SetMode(Panel_DungeonMap.Mode mode)
    {
        mMode = mode;
        OnInvalidate();
    }

    /// <summary>
    /// Every page is assumed to hold as many buttons as this one: with 5 buttons, page index 2
    /// starts at area 10.
    /// </summary>
    int FirstArea { get { return PageIndex * mStageBtns.Count; } }

    public void OnInvalidate()
    {
        DungeonMap[] maps = PLAYER.DungeonMapInfo;
        // The star getters are given the mode's enum value plus one.
        int stageMode = (int)mMode + 1;
        for (int i = 0; i < mStageBtns.Count; i++)
        {
            int area = FirstArea + i;
            bool exists = area < maps.Length;
            mStageBtns[i].SetActive(exists);
            if (!exists)
                continue;
            DungeonMap map = maps[area];
            // With no current actor, every area is drawn as locked.
            bool open = PLAYER.CurrentActorInfo != null && PLAYER.CurrentActorInfo.level >= map.UnlockLevel;
            string key = "Stage" + (i + 1);
            mSprites[key].color = open ? Color.white : Color.gray;
            if (mLabels.ContainsKey(key))
                mLabels[key].text = open ? map.Title + " " + map.GetPassedStar(stageMode) + "/" + map.GetTotalStar(stageMode) : string.Empty;
        }
    }

    void OnStageClick(GameObject go)
    {
        // Same area numbering as OnInvalidate, so a click matches the label shown.
        int area = FirstArea + mStageBtns.IndexOf(go);
        DungeonMap[] maps = PLAYER.DungeonMapInfo;
        if (area < 0 || area >= maps.Length)
            return;
        if (PLAYER.CurrentActorInfo.level < maps[area].UnlockLevel)
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("FunctionOpenLevelLimit"), maps[area].UnlockLevel));
            return;
        }
        Panel_DungeonStage panel = UI.GetPanel<Panel_DungeonStage>();
        panel.SetVisible(true, false, false);
        // true for every mode except Elite.
        panel.SwitchTab(mMode != Panel_DungeonMap.Mode.Elite);
        panel.SwitchMap(area);
    }
}
