/*
 * One selectable category entry in the strengthen menu. Init copies the Index from StrongerInfo,
 * picks icon sprites from NameCN and stores the selection callback. A click on Bg passes that
 * Index back through the callback. The owner then uses SetSelect and SetRedEvent to show the
 * selection and notification states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ListItem_StrongerItem : MonoBehaviour
{
    public StrongerInfo Info;
    /// <summary>
    /// This stays -1 until Init copies info.Index.
    /// </summary>
    public int Index = -1;
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Action<int> OnSelect;

    private void Awake()
    {
        InitWidget();
    }

    private void InitWidget()
    {
        // The guard keeps repeated calls from fetching the widgets again or replacing the click
        // handler.
        if (mLabels != null) return;
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnItemClick;
    }

    private void OnItemClick(GameObject obj)
    {
        if (OnSelect != null)
            OnSelect(Index);
    }

    public void Init(StrongerInfo info, Action<int> select)
    {
        Info = info;
        Index = info.Index;
        // Each known NameCN value sets a pair of sprite names. Any other name keeps the sprites
        // the prefab already had.
        switch (info.NameCN)
        {
            case "裝備提升":
                mSprites["arrowUn"].spriteName = "equip_unSelect";
                mSprites["arrow"].spriteName = "equip_select";
                break;
            case "寵物提升":
                mSprites["arrowUn"].spriteName = "pet_unselect";
                mSprites["arrow"].spriteName = "pet_select";
                break;
            case "技能提升":
                mSprites["arrowUn"].spriteName = "skill_unselect";
                mSprites["arrow"].spriteName = "skill_select";
                break;
            case "我要經驗":
                mSprites["arrowUn"].spriteName = "exp_unselect";
                mSprites["arrow"].spriteName = "exp_select";
                break;
            case "我要金幣":
                mSprites["arrowUn"].spriteName = "gold_unselect";
                mSprites["arrow"].spriteName = "gold_select";
                break;
        }
        OnSelect = select;
        // Every entry starts unselected: the highlight and the selected arrow stay hidden until
        // SetSelect(true).
        mSprites["Select"].enabled = false;
        mSprites["arrow"].enabled = false;
    }

    public void SetSelect(bool enable)
    {
        mSprites["Select"].enabled = enable;
        mSprites["arrow"].enabled = enable;
    }

    public void SetRedEvent(bool enable)
    {
        mSprites["Event"].enabled = enable;
    }
}
