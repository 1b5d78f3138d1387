/*
 * One entry in the left menu of ranking categories. Awake finds the name, highlight and background
 * sprites and routes background clicks to OnItemClick. Init stores the RankNode and the callback.
 * A click reports the node's Name and GridName, then highlights the entry. Select and Deselect
 * toggle the highlight. They also swap the name sprite between its select and unselect variants,
 * chosen by matching CNName against localized labels.
 */
using UnityEngine;

using System;

// simple item for the list 
public class ListItem_RankChild : MonoBehaviour
{
    //名称
    UISprite mName;
    //同时选中的高亮
    UISprite mLight;
    //背景
    UISprite mBG;

    //排行榜信息
    RankNode mInfo;
    /// <summary>
    /// The RankNode given to Init; null until Init runs.
    /// </summary>
    public RankNode Info
    {
        get
        {
            return mInfo;
        }
    }

    //点击事件
    Action<string, string> mOnClickEvent;

    void Awake()
    {
        //装载Texture,设置名称
        InitWidgets();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void InitWidgets()
    {
        mName = transform.FindChild("Sprite_Name").GetComponent<UISprite>();
        mLight = transform.FindChild("Sprite_Highlight").GetComponent<UISprite>();
        mBG = transform.FindChild("Sprite_BG").GetComponent<UISprite>();
        UIEventListener.Get(mBG.gameObject).onClick = OnItemClick;
        // The highlight starts hidden; only Select makes it visible.
        mLight.alpha = 0;
    }

    void OnItemClick(GameObject obj)
    {
        //处理点击服务器、以及中英文转化
        if (mOnClickEvent != null)
            mOnClickEvent(mInfo.Name, mInfo.GridName);

        //设置选中高亮、更改名称选中贴图
        Select();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="info"></param>
    /// <param name="clickEvent"></param>
    public void Init(RankNode info,Action<string,string> clickEvent)
    {
        mInfo = info;
        // CNName is compared with the current localized texts. Any name that matches none of them
        // falls through to the sylm sprites. Init picks the select variant but leaves the
        // highlight alpha unchanged.
        if (mInfo.CNName == TEXT.LABEL("TieWei"))
        {
            mName.spriteName = "szlm_select";
        }
        else if (mInfo.CNName == TEXT.LABEL("FastPass"))
        {
            mName.spriteName = "fast_select";
        }
        else if (mInfo.CNName == TEXT.LABEL("SingleDamage"))
        {
            mName.spriteName = "single_select";
        }
        else if (mInfo.CNName == TEXT.LABEL("FamilyDamage"))
        {
            mName.spriteName = "family_select";
        }
        else
        {
            mName.spriteName = "sylm_select";
        }
        // Resizes the sprite to the native size of the newly chosen image.
        mName.MakePixelPerfect();
        mOnClickEvent = clickEvent;
    }

    public void Deselect()
    {
        mLight.alpha = 0;
        // Mirrors Select with each category's unselect sprite and a hidden highlight.
        if (mInfo.CNName == TEXT.LABEL("TieWei"))
        {
            mName.spriteName = "szlm_unSelect";
        }
        else if (mInfo.CNName == TEXT.LABEL("FastPass"))
        {
            mName.spriteName = "fast_unselect";
        }
        else if (mInfo.CNName == TEXT.LABEL("SingleDamage"))
        {
            mName.spriteName = "single_unselect";
        }
        else if (mInfo.CNName == TEXT.LABEL("FamilyDamage"))
        {
            mName.spriteName = "family_unselect";
        }
        else
        {
            mName.spriteName = "sylm_unSelect";
        }
        mName.MakePixelPerfect();
    }

    public void Select()
    {
        mLight.alpha = 1;
        if (mInfo.CNName == TEXT.LABEL("TieWei"))
        {
            mName.spriteName = "szlm_select";
        }
        else if (mInfo.CNName == TEXT.LABEL("FastPass"))
        {
            mName.spriteName = "fast_select";
        }
        else if (mInfo.CNName == TEXT.LABEL("SingleDamage"))
        {
            mName.spriteName = "single_select";
        }
        else if (mInfo.CNName == TEXT.LABEL("FamilyDamage"))
        {
            mName.spriteName = "family_select";
        }
        else
        {
            mName.spriteName = "sylm_select";
        }
        mName.MakePixelPerfect();
    }
}
