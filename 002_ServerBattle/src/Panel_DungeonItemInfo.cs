/*
 * Shows a popup for one dungeon entry (an item, a monster or a pet) built from a Data record and
 * the Type the caller sets. The caller assigns DataInfo and Type, then calls Init, which fills the
 * icon, border, owned-count or level line, description and name from that record. Each part reads
 * different record fields depending on Type. Clicking the Mask sprite hides the popup again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

public class Panel_DungeonItemInfo : IPanel
{
    /// <summary>
    /// Child labels and sprites of this panel, keyed by name and collected once in OnAwake. Every
    /// later lookup uses the Dictionary indexer, so a name missing from the prefab throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    
    public string Atlas;
    public bool isBoss = false;
    public bool isPiece = false;
    public Vector3 IconPos;
    
    /// <summary>
    /// The record being shown. It must be set together with Type before Init, because every Update
    /// method reads both.
    /// </summary>
    public Data DataInfo;
    public ListItem_DungeonItem.ItemType Type;
        
    protected override void OnAwake()
    {
		UI.AddPanel<Panel_DungeonItemInfo>(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        // The Mask sprite is the close target, so a click on the mask hides the popup without any
        // other change.
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }
	
    protected override void OnOpen()
    {

    }
	
    void OnCloseClick(GameObject go)
    {
        SetVisible(false, false, false);
    }
	
    /// <summary>
    /// Call this only after DataInfo and Type are assigned. The four steps each read only those two
    /// fields and write separate widgets, so their order does not affect the result.
    /// </summary>
    public void Init()
    {
        UpdateIcon();
        UpdateOwnNum();
        UpdateDescription();
        UpdateName();
    }
    
    protected override void OnSetDepth()
    {
        // Sets the local position to the parent origin with z at -400. Any local x/y offset from
        // an earlier SetPos is replaced here.
        transform.localPosition = Vector3.forward*-400;
    }
    
    void UpdateIcon()
    {
        string texture = string.Empty;        
        
        if (Type == ListItem_DungeonItem.ItemType.ITEM) //物品
        {
            // Item records may keep their icon under "icon" or "IconName". An empty first field
            // falls back to the second.
            string icon = DataInfo.GetString("icon");
            if (icon == string.Empty)
            {
                icon = DataInfo.GetString("IconName");
            }
            UI.UpdateItemIconSprite(mSprites["Icon"], DataInfo.GetString("AtlasName"), icon);
            mSprites["Icon"].transform.localPosition = Vector3.zero;
            // Each type uses its own icon size and offset: items are 85x85 and centred, monsters
            // 109x109 and pets 100x100, both raised 9 units.
            mSprites["Icon"].SetDimensions(85,85);
            Share.CardInfo itemInfo = new Share.CardInfo(DataInfo);
            PLAYER.UpdateItemEdge(mSprites["Border"], itemInfo);
        }
        else if (Type == ListItem_DungeonItem.ItemType.MONSTER)//怪物
        {
            UI.UpdateItemIconSprite(mSprites["Icon"], DataInfo.GetString("AtlasDungeon"), DataInfo.GetString("HudIconName"));         
            texture = "borderBoss";
            mSprites["Icon"].transform.localPosition = new Vector3(0,9,0);
            mSprites["Icon"].SetDimensions(109,109);

            Share.PetInfo petInfo = new Share.PetInfo(DataInfo);         
            PLAYER.UpdateItemEdge(mSprites["Border"], petInfo);            
        }
        else if (Type == ListItem_DungeonItem.ItemType.PET)//宠物
        {
            UI.UpdateItemIconSprite(mSprites["Icon"], DataInfo.GetString("AtlasName"), DataInfo.GetString("IconName"));          
            mSprites["Icon"].transform.localPosition = new Vector3(0,9,0);
            mSprites["Icon"].SetDimensions(100,100);

            Share.PetInfo petInfo = new Share.PetInfo(DataInfo);
                     
            PLAYER.UpdateItemEdge(mSprites["Border"], petInfo);
            
        }
        UISpriteData sprite = mSprites["Icon"].atlas.GetSprite(mSprites["Icon"].spriteName);      
    }
    
    void UpdateOwnNum()
    {
        if (Type == ListItem_DungeonItem.ItemType.ITEM || Type == ListItem_DungeonItem.ItemType.PET)
        {
            // Items and pets show how many the player owns, looked up by record ID and wrapped in
            // green colour tags. Monsters show their required level from the "level" field
            // instead.
            mLabels["Num"].text = TEXT.LABEL("OWN")+COLOR.NGreen + PLAYER.GetItemNum(DataInfo.ID) +COLOR.NEnd+TEXT.LABEL("Num");
        }
        else if (Type == ListItem_DungeonItem.ItemType.MONSTER)
        {
            mLabels["Num"].text = TEXT.LABEL("NeedLevel") +COLOR.NGreen+ DataInfo.GetInt("level")+COLOR.NEnd+TEXT.LABEL("Lv");
        }
    }
    
    void UpdateDescription()
    {
        mLabels["Description"].text = DataInfo.GetString("Description");
    }
    
    void UpdateName()
    {
        // Each type stores its name in a different field. A Type outside these three leaves the
        // label unchanged.
        if (Type == ListItem_DungeonItem.ItemType.ITEM)
        {
            mLabels["Name"].text = DataInfo.GetString("ItemName");
        }
        else if (Type == ListItem_DungeonItem.ItemType.MONSTER)
        {
            mLabels["Name"].text = DataInfo.GetString("MonsterName");
        }
        else if (Type == ListItem_DungeonItem.ItemType.PET)
        {
            mLabels["Name"].text = DataInfo.GetString("PetName");
        }
    }
    
    public void SetPos(Vector3 pos)
    {
        // Sets the world position, whereas OnSetDepth works in local space.
        transform.position = pos;
    }
	
}
