/*
 * Shows a tooltip-style detail panel for an inventory item, with an optional side-by-side
 * comparison against the item already in the matching equip slot. The right column always shows
 * the selected item and the left column shows the slotted item. Each column is stacked top to
 * bottom by a running position cursor (mCurLeftPos or mCurRightPos). Every section is placed at
 * its cursor, measured with CalBGHeight, and that call grows the background and mask and moves the
 * cursor down. Close restores the heights saved in OnAwake and destroys cloned rows, so each
 * opening starts from the same layout. Clicking anywhere off the action buttons closes the panel.
 */
using UnityEngine;
using Share;
using Message.Server.Game.Protocol.ZC;
using System.Collections.Generic;
using System;

public class Panel_EquipDetail : IPanel
{
    /// <summary>
    /// The selected item; its mCardInfo drives the right column and the action buttons.
    /// </summary>
    ListItem_ItemNew myItem;
    /// <summary>
    /// Widgets found under this panel in OnAwake, keyed by name; most keys end in L or R to pick a
    /// column.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// Left column position captured in OnAwake; Close puts it back after SetPosition may have
    /// shifted it up.
    /// </summary>
    Vector3 mLeftOriginPos = new Vector3();
    UIRoot uiroot;
    Vector2 mDir = new Vector2();
    UIGrid mBtns;
    GameObject leftPanel;
    GameObject rightPanel;
    /// <summary>
    /// Starting heights of the backgrounds and masks. Close restores them, because CalBGHeight and
    /// SetDetail only ever add height.
    /// </summary>
    int originHeightR;
    int originHeightL;
    int maskHeightR;
    int maskHeightL;

    /// <summary>
    /// Property label clones made by SetProp. Close destroys them; the template child 0 is reused
    /// and never destroyed.
    /// </summary>
    List<GameObject> mLeftProp = new List<GameObject>();
    List<GameObject> mRightProp = new List<GameObject>();
    /// <summary>
    /// Comparison of equipped score against selected score: -1 means no comparison, 0 means
    /// equipped is higher, 1 equal, 2 lower. OnEquipBtnClick reads it.
    /// </summary>
    int mCompareRes = -1;

    /// <summary>
    /// Layout cursors: the local position where the next section of each column goes. CalBGHeight
    /// sets them to minus the current background height.
    /// </summary>
    Vector3 mCurLeftPos = new Vector3();
    Vector3 mCurRightPos = new Vector3();
	
	bool showBtns;
    bool isOthers;
	
    /// <summary>
    /// Base local position of the jewel row inside the inlay section before it is pushed down for
    /// extra mount properties.
    /// </summary>
    private Vector3 InlayOriginPos = new Vector3(43,-67, 0);
    List<GameObject> jewelGoListL = new List<GameObject>();
    List<GameObject> jewelGoListR = new List<GameObject>();
    List<GameObject> baptizeGoListL = new List<GameObject>();
    List<GameObject> baptizeGoListR = new List<GameObject>();
    List<GameObject> starsL = new List<GameObject>();
    List<GameObject> starsR = new List<GameObject>();

    /// <summary>
    /// Lays out the whole panel at once through SetPosition, so callers pass the item and direction
    /// together. showBtns only toggles the right-hand button row. isOthers makes the inlay section
    /// show even if the player has not unlocked it.
    /// </summary>
    public void Init(ListItem_ItemNew item, Vector2 dir, bool showBtns = true,bool isOthers = false)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        this.showBtns = showBtns;
        this.isOthers = isOthers;
		
        myItem = item;
        mDir = dir;
        SetPosition();
        transform.Find("right/btns").gameObject.SetActive(this.showBtns);
    }

    /// <summary>
    /// A null card falls back to the plain "white" sprite instead of a quality edge.
    /// </summary>
    void UpdateBg(CardInfo info, UISprite sprite)
    {
        if (info == null)
        {
            sprite.spriteName = "white";
            return;
        }
		    PLAYER.UpdateItemEdge(sprite, info);
    }

    /// <summary>
    /// Clones the first child of jewelGrid once per jewel into the grid and records each clone in
    /// goList for Close to destroy. The template is switched on while cloning so the copies start
    /// active, then switched off so it does not appear in the grid itself. A null entry still gets
    /// a slot and keeps the template's sprite. The caller must Reposition the grid afterwards.
    /// </summary>
    void MountPropJewel( List<CardInfo> jewelList, Transform parent, List<GameObject> goList)
    {

        Transform itemParent = parent.Find("jewelGrid").transform.GetChild(0);
        itemParent.gameObject.SetActive(true);
        for (int i = 0; i < jewelList.Count; i++)
        {
            
            GameObject obj = UnityEngine.Object.Instantiate(itemParent.gameObject) as GameObject;
            obj.SetActive(true);
            obj.transform.parent = parent.Find("jewelGrid");
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            goList.Add(obj);
            if (jewelList[i] != null)
            {  
            UISprite uiSprite = obj.transform.GetComponent<UISprite>();
            if (uiSprite != null)
            {
                // The icon name is built from the jewel ID, for example ID 205 gives
                // "materail_205_s".
                UI.UpdateItemIconSprite(uiSprite, jewelList[i].AtlasName, "materail_" + jewelList[i].ID+"_s");
              
            }
          
            }
        }
        itemParent.gameObject.SetActive(false);

    }

    /// <summary>
    /// Builds the baptize row the same way as the jewel row. An empty list still produces one clone
    /// with the template's unchanged look, so the row is never blank. Otherwise each entry becomes
    /// "sun1" with its particle effect when fullNatureCount is exactly 3, and "sun0" with the
    /// particle off for any other count.
    /// </summary>
    void BaptizeProp(List<PKS_ZC_BAPTIZE_NatureGrade> baptizeList, Transform parent, List<GameObject> goList)
    {

        Transform itemParent = parent.Find("baptizeGrid").transform.GetChild(0);
        itemParent.gameObject.SetActive(true);
        if (baptizeList.Count == 0)
        {
            GameObject obj = UnityEngine.Object.Instantiate(itemParent.gameObject) as GameObject;
            obj.SetActive(true);
            obj.transform.parent = parent.Find("baptizeGrid");
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            goList.Add(obj);
        }
        else
        {
            for (int i = 0; i < baptizeList.Count; i++)
            {
                GameObject obj = UnityEngine.Object.Instantiate(itemParent.gameObject) as GameObject;
                obj.SetActive(true);
                obj.transform.parent = parent.Find("baptizeGrid");
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                goList.Add(obj);
                UISprite sprite = obj.transform.GetComponent<UISprite>();
                Transform Particle = obj.transform.Find("Particle");
               
                if (sprite != null)
                {
                    if (baptizeList[i].fullNatureCount == 3)
                    {
                        sprite.spriteName = "sun1";
                        Particle.gameObject.SetActive(true);
                    }

                    else
                    {
                        sprite.spriteName = "sun0";
                        Particle.gameObject.SetActive(false);
                    }
                }


            }
        }


        itemParent.gameObject.SetActive(false);

    }

    /// <summary>
    /// Fills the name, score, level, description and icon of one column; the suffix L or R picks
    /// that column's widgets out of the dictionaries.
    /// </summary>
    void SetBasicInfo(bool isLeft, CardInfo info,bool recommend = false)
    {
        string suffix = "L";
        if (!isLeft)
        {
            suffix = "R";
        }

        // The refine suffix appears only for levels above zero, for example RefineLevel 3 shows
        // "Name +3" and 0 shows just the name.
        string refineLevel = info.RefineLevel <= 0 ? string.Empty : " +" + info.RefineLevel;
        mLabels["Name" + suffix].text = info.Name + refineLevel;
        mLabels["Score" + suffix].text = TEXT.LABEL("null") + info.PowerScore;
        mLabels["Level" + suffix].text = "Lv" + info.levelLimit;


        // The level turns pale red when the item's level limit is above the current player's
        // level.
        mLabels["Level" + suffix].color = info.levelLimit <= PLAYER.CurrentActorInfo.level ? Color.white : COLOR.PaleRedColor;

        mLabels["Detail" + suffix].text = info.ItemDescription;
        UI.UpdateItemIconSprite(mSprites["Icon" + suffix], info.AtlasName, info.IconName);

        //通灵需要改宽
        if(info.ItemType == 10 || info.ItemType == 11 || info.ItemType == 12){
            mSprites["Icon" + suffix].SetDimensions(76,78);
        } else {
            mSprites["Icon" + suffix].SetDimensions(72,72);
        }

        UpdateBg(info, mSprites["IconBg"+suffix]);
        NameColor(mSprites["tiptitle"+suffix], info);
        StarColor(isLeft, info);
    }

    /// <summary>
    /// Writes base properties with the star percentage appended. It then measures the property
    /// block's parent, so this must run before the inlay, baptize and detail sections that read the
    /// moved cursor.
    /// </summary>
    void SetBasicProp(bool isLeft, CardInfo info)
    {
        string suffix = "L";
        if (!isLeft)
        {
            suffix = "R";
        }

        Transform el = mLabels["BaseProp"+suffix].transform;
        Transform fatherEl = el.parent;
        SetProp(info.BaseProp, el, false, info.StarRatio, fatherEl);
        CalBGHeight(isLeft, fatherEl);
    }

    /// <summary>
    /// Places the inlay section at the column cursor and remembers that start in posTemp. After
    /// measuring, it sizes the section's own background to the distance the cursor travelled minus
    /// 30. For example, a start at y -158 and a cursor at -258 give a background of 70. Hidden
    /// sections return early without moving the cursor or growing the background.
    /// </summary>
    void SetInlayInfo(bool isLeft, CardInfo info)
    {
        string suffix = "L";
        bool showInlay = false;
        if (isOthers)
        {
            showInlay = true;
        }
        else
        {
            showInlay = PLAYER.CheckInlayUnlock();
        }

        Transform root = null;
        Vector3 posTemp;


        if (isLeft)
        {
            suffix = "L";
            root = leftPanel.transform.FindChild("Inlay");
            root.localPosition = mCurLeftPos;
            posTemp = mCurLeftPos;
        }
        else
        {
            suffix = "R";
            root = rightPanel.transform.FindChild("Inlay");
            root.localPosition = mCurRightPos;
            posTemp = mCurRightPos;
        }

        if(!showInlay)
        {
            root.gameObject.SetActive(false);
            return;
        }

        root.gameObject.SetActive(true);

        Transform el = mLabels["MountProp"+suffix].transform;
        Transform fatherEl = el.parent;
        SetProp(info.MountProp, el, false, 0, fatherEl);


		// The jewel row sits under the mount property labels. Each property beyond the first
		// pushes it 30 units lower, so three properties give y = -67 - 60 = -127.
		if (info.jewelList.Count > 0) {
            if (isLeft) {
                MountPropJewel(info.jewelList, mSprites["MPLLine1"].transform, jewelGoListR);
                MountPropJewel(info.jewelVIPList, mSprites["MPLLine1"].transform, jewelGoListR);

                mSprites["MPLLine1"].transform.FindChild("jewelGrid").GetComponent<UIGrid>().Reposition();
                if (info.MountProp.Count > 1) {
                    mSprites["MPLLine1"].transform.localPosition = InlayOriginPos - new Vector3(0,(info.MountProp.Count - 1) * 30,0);
                } else {
                    mSprites["MPLLine1"].transform.localPosition = InlayOriginPos;
                }
            } else {
            MountPropJewel(info.jewelList, mSprites["MPRLine1"].transform, jewelGoListR);
            MountPropJewel(info.jewelVIPList, mSprites["MPRLine1"].transform, jewelGoListR);

            mSprites["MPRLine1"].transform.FindChild("jewelGrid").GetComponent<UIGrid>().Reposition();
            if (info.MountProp.Count > 1) {
                mSprites["MPRLine1"].transform.localPosition = InlayOriginPos - new Vector3(0,(info.MountProp.Count - 1) * 30,0);
            } else {
                mSprites["MPRLine1"].transform.localPosition = InlayOriginPos;
            }
        }
		}
           
        // The inlay background is zeroed before measuring so that its old height does not inflate
        // the bounds used for the column height.
        if (isLeft)
        {
            mSprites["LInlayInfoBg"].height = 0;
        }
        else
        {
            mSprites["RInlayInfoBg"].height = 0;
        }
        CalBGHeight(isLeft,root);
        if (isLeft)
        {
            float dis = Math.Abs(mCurLeftPos.y - posTemp.y);
            mSprites["LInlayInfoBg"].height = (int)(dis - 30);
            // Adds a 10 unit gap below the inlay section before the next one.
            mCurLeftPos -= new Vector3(0, 10, 0);
        }
        else
        {
            float dis = Math.Abs(mCurRightPos.y - posTemp.y);
            mSprites["RInlayInfoBg"].height = (int)(dis - 30);
            mCurRightPos -= new Vector3(0, 10, 0);
        }
    }

    /// <summary>
    /// Shows the baptize row at the cursor when the player has it unlocked and grows the column by
    /// its measured size. When it is locked the section is hidden and the cursor stays put.
    /// </summary>
    void SetBaptize(bool isLeft, CardInfo info)
    {
        string suffix = "L";
        bool showBaptize = PLAYER.CheckBaptizeUnlock();
        Transform root = null;

        if (isLeft)
        {
            suffix = "L";
            root = leftPanel.transform.FindChild("Baptize");
            root.localPosition = mCurLeftPos;
        }
        else
        {
            suffix = "R";
            root = rightPanel.transform.FindChild("Baptize");
            root.localPosition = mCurRightPos;
        }
        if (showBaptize)
        {
            root.gameObject.SetActive(true);
            Transform el = mLabels["BaptizeProp" + suffix].transform;
            Transform fatherEl = el.parent;
            if (info.baptizeList.Count >= 0)
            {
                if (isLeft)
                {
            
                        BaptizeProp(info.baptizeList, mSprites["BPLLine1"].transform, baptizeGoListL);
                  
                    mSprites["BPLLine1"].transform.FindChild("baptizeGrid").GetComponent<UIGrid>().Reposition();
                   
                }
                else
                {

                    BaptizeProp(info.baptizeList, mSprites["BPRLine1"].transform, baptizeGoListR);
                   
                    mSprites["BPRLine1"].transform.FindChild("baptizeGrid").GetComponent<UIGrid>().Reposition();
                
                }
            }
            CalBGHeight(isLeft, root);
        }
        else
        {
            root.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Drops the cursor 12 units, puts the description there and measures it. It then adds a fixed
    /// 40 to both the background and the mask beyond the measured height as bottom padding.
    /// </summary>
    void SetDetail(bool isLeft, CardInfo info)
    {
        string suffix = "L";
        if (!isLeft)
        {
            suffix = "R";
        }

        if (isLeft)
        {
            mCurLeftPos -= new Vector3(0, 12, 0);
            mLabels["Detail" + suffix].transform.parent.localPosition = mCurLeftPos;
        }
        else
        {
            mCurRightPos -= new Vector3(0, 12, 0);
            mLabels["Detail" + suffix].transform.parent.localPosition = mCurRightPos;
        }
        mLabels["Detail" + suffix].text = info.ItemDescription;
        CalBGHeight(isLeft, mLabels["Detail" + suffix].transform.parent);
        if (isLeft)
        {
            mSprites["BgL"].height += 40;
            mSprites["maskL"].height += 40;
        }
        else
        {
            mSprites["BgR"].height += 40;
            mSprites["maskR"].height += 40;
        }
    }

    /// <summary>
    /// Builds the whole panel in order: the right column first, then the buttons for equipped or
    /// unequipped state, then the left comparison column if any. Last, the panel is shifted by the
    /// screen constraint offset computed from the right background size. z is forced to -800 for
    /// the panel's depth.
    /// </summary>
    void SetPosition()
    {
        List<ulong> recommendList = PLAYER.GetRecommendList();
        bool isRecommend = recommendList.Contains(myItem.CardInfo.uid);
        Vector3 tar = transform.localPosition;
        uiroot = NGUITools.FindInParents<UIRoot>(gameObject);
        tar.z = -800;
        mCompareRes = -1;

        transform.localPosition = tar;

        SetBasicInfo(false, myItem.mCardInfo, isRecommend);
        SetBasicProp(false, myItem.mCardInfo);

        SetInlayInfo(false, myItem.mCardInfo);
        SetBaptize(false, myItem.mCardInfo);
        SetDetail(false, myItem.mCardInfo);


        // An already equipped item of the listed types offers reinforce instead of sell and
        // decompose, and its recommend badge shows the "equipHave" text. For any other item the
        // badge follows the recommend list.
        if (myItem.mCardInfo.IsEquipped)
        {
            //是装备，并且已经装备
            if (myItem.mCardInfo.Type == 4 || myItem.mCardInfo.ItemType <= 9)
            {
                mSprites["Reinforce"].transform.gameObject.SetActive(true);
                mSprites["Sell"].transform.gameObject.SetActive(false);
                mSprites["Recommend"].enabled = true;
                mLabels["Recommend"].text = TEXT.LABEL("equipHave");
                mLabels["Recommend"].enabled = true;
                mSprites["Decompose"].gameObject.SetActive(false);
                UIEventListener.Get(mSprites["Reinforce"].gameObject).onClick = OnEquipRefine;
            }
            mLabels["Equip"].text = TEXT.LABEL("UniOgre");
        }
        else
        {
            mSprites["Reinforce"].transform.gameObject.SetActive(false);
            mSprites["Sell"].transform.gameObject.SetActive(true);
            mLabels["Equip"].text = TEXT.LABEL("PackBtn1");
            mSprites["Recommend"].enabled = isRecommend;
            mLabels["Recommend"].text = TEXT.LABEL("tuijian");
            mLabels["Recommend"].enabled = isRecommend;
            // Decompose is offered only when the card allows it and also asks for the button to be
            // shown.
            if (myItem.mCardInfo.CanDecompose 
                && myItem.mCardInfo.ShowDecombineBtn)
            {
                mSprites["Decompose"].gameObject.SetActive(true);
                UIEventListener.Get(mSprites["Decompose"].gameObject).onClick = OnDecomposeBtnClick;
            }
            else
            {
                mSprites["Decompose"].gameObject.SetActive(false);
            }
        }

        // The same three item types that get the wider icon in SetBasicInfo have no equip button.
        if(myItem.mCardInfo.ItemType == 10
            || myItem.mCardInfo.ItemType == 11
            || myItem.mCardInfo.ItemType == 12)
        {
            mSprites["Equip"].transform.gameObject.SetActive(false);
        }
        else
        {
            mSprites["Equip"].transform.gameObject.SetActive(true);
            UIEventListener.Get(mSprites["Equip"].gameObject).onClick = OnEquipBtnClick;
        }

        // Looks up the uid in the player's slot for this item type. A comparison column is built
        // only for an unequipped item whose slot holds a uid other than 0 or 10.
        ulong uid = PLAYER.equipSlots[myItem.mCardInfo.ItemType];
        if (uid != 0 && uid != 10 && myItem.mCardInfo.IsEquipped == false)
        {
            leftPanel.SetActive(true);

            CardInfo info = PLAYER.GetCardByUID(PLAYER.equipSlots[myItem.mCardInfo.ItemType]);
            SetBasicInfo(true, info);
            
            // Sets mCompareRes from equip scores. For example, slotted 120 against selected 100
            // gives 0, which blocks equipping in OnEquipBtnClick.
            if (info.EquipScore > myItem.mCardInfo.EquipScore)
            {
                mCompareRes = 0;
            }
            else if (info.EquipScore == myItem.mCardInfo.EquipScore)
            {
                mCompareRes = 1;
            }
            else
            {
                mCompareRes = 2;
            }
            

            SetBasicProp(true, info);

            SetInlayInfo(true, info);
            SetBaptize(true, info);
            SetDetail(true, info);

            // When the panel opens downward and the left column is taller, the left column is
            // raised by the height difference.
            float heightDefault = mSprites["BgL"].height - mSprites["BgR"].height;

            if (mDir.y < 0 && heightDefault > 0)
            {
                Vector3 posDefault = new Vector3(0f, heightDefault, 0);
                leftPanel.transform.localPosition += posDefault;
            }
        }
        else
        {
            leftPanel.SetActive(false);
        }
        Vector2 bgSize = new Vector2(mSprites["BgR"].width, mSprites["BgR"].height);

        Vector3 offset = GetScrConstraintOffset(mDir, uiroot.manualHeight * 0.5f, transform, bgSize);

        transform.localPosition += offset;
        // Re-lays out the button grid after the buttons' active states changed above.
        mBtns.Reposition();
    }
    
    /// <summary>
    /// Shows one label per property. The first entry reuses the template child 0, and each later
    /// one is a clone shifted down by its index times the label height. For example, with a height
    /// of 24 the third entry sits 48 below the template. Clones go into mLeftProp or mRightProp by
    /// leftMode so Close can destroy them. An empty dictionary puts the "nothing" text into the
    /// template instead.
    /// </summary>
    void SetProp(Dictionary<int, PropInfo> propDic, Transform parent, bool leftMode, int starLevel, Transform fatherParent)
    {
        string starLevelStr = string.Empty;

        if (starLevel > 0)
        {
            // A star ratio of 15 appends " + 15%" to every value; zero or less appends nothing.
            starLevelStr = " + " + starLevel + "%";
        }

        if (propDic.Count > 0)
        {
            parent.gameObject.SetActive(true);
            int curCnt = 0;
            foreach (KeyValuePair<int, PropInfo> pair in propDic)
            {

                Transform template = parent.GetChild(0);
                if (curCnt == 0)
                {
                    template.GetComponent<UILabel>().text = pair.Value.CName + " : " + pair.Value.Num + starLevelStr;
                }
                else
                {
                    GameObject ins = UnityEngine.Object.Instantiate(template.gameObject) as GameObject;
                    ins.transform.parent = parent;
                    ins.transform.localScale = Vector3.one;
                    ins.transform.localPosition = template.localPosition - Vector3.up * curCnt * template.GetComponent<UILabel>().height;
                    ins.GetComponent<UILabel>().text = pair.Value.CName + " : " + pair.Value.Num + starLevelStr;
                    if (leftMode)
                    {
                        mLeftProp.Add(ins);
                    }
                    else
                    {
                        mRightProp.Add(ins);
                    }
				}
                curCnt++;
            }
        }
        else
        {
            if (parent.childCount > 0)
            {
                parent.GetChild(0).GetComponent<UILabel>().text = TEXT.LABEL("nothing");
            }
        }
    }

    /// <summary>
    /// Measures all widgets under parent and adds the rounded-up height to the column's background
    /// and mask. For example, a BgR of 100 and a bounds height of 57.2 give 158, and the cursor
    /// becomes (0, -158). The left cursor's x is fixed at -379.
    /// </summary>
    void CalBGHeight(bool isLeft, Transform parent)
    {
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(parent);

        if (isLeft)
        {
            mSprites["BgL"].height += Mathf.CeilToInt(bounds.size.y);
            mCurLeftPos = new Vector3(-379, -mSprites["BgL"].height, 0);
            mSprites["maskL"].height += Mathf.CeilToInt(bounds.size.y);
        }
        else
        {
            mSprites["BgR"].height += Mathf.CeilToInt(bounds.size.y);
            mCurRightPos = new Vector3(0, -mSprites["BgR"].height, 0);
            mSprites["maskR"].height += Mathf.CeilToInt(bounds.size.y);
        }
    }

    void NameColor(UISprite tiptitle, CardInfo info)
    {
		
        string nameColor = COLOR_CARD.GetQualityTipTitle(info.Quality, false);
		tiptitle.spriteName = nameColor;
    }

    void StarColor(bool left, CardInfo info)
    {
        if (left)
        {
            SetStar(transform.Find("left/BasicInfo/starsL"), info.Star);
        }
        else
        {
            SetStar(transform.Find("right/BasicInfo/starsR"), info.Star);
        }
    }

    //传入父节点
    void SetStar(Transform tran, int starCnt)
    {
        int i = 0;
        int Cnt = starCnt / 8;
        int left = starCnt % 8;
        string colorInfo = GetStarColor(Cnt);
        string colorInfoLast = GetStarColor(Cnt - 1);
        for (; i < left; i++)
        {
          
            tran.GetChild(i).gameObject.GetComponent<UISprite>().spriteName = colorInfo;
        }
        for (; i < tran.childCount; i++)
        {
            
            tran.GetChild(i).gameObject.GetComponent<UISprite>().spriteName = colorInfoLast;
        }
        
    }

    /// <summary>
    /// Maps tiers 0 to 7 to a sprite name; any other value, including negative ones, gives
    /// "star_black".
    /// </summary>
    string GetStarColor(int level)
    {
        string InfoColor = "star_black";
        switch (level)
        {
            case 0: InfoColor = "star_white" ; break;
            case 1: InfoColor = "star_green"; break;
            case 2: InfoColor = "star_blue"; break;
            case 3: InfoColor = "star_purple"; break;
            case 4: InfoColor = "star_orange"; break;
            case 5: InfoColor = "star_gold"; break;
            case 6: InfoColor = "star_pink"; break;
            case 7: InfoColor = "star_red"; break;
            default: break;
        }
        return InfoColor;
    }
	/// <summary>
	/// Registers the panel, caches every named label and sprite under it, and saves the starting
	/// left position and heights that Close restores. The sell button's handler is wired here once;
	/// the other buttons get theirs in SetPosition depending on the item.
	/// </summary>
	protected override void OnAwake()
    {
        UI.AddPanel<Panel_EquipDetail>(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        leftPanel = transform.Find("left").gameObject;
        rightPanel = transform.Find("right").gameObject;
        mLeftOriginPos = leftPanel.transform.localPosition;
        mBtns = transform.Find("right/btns").GetComponent<UIGrid>();

        UIEventListener.Get(mSprites["Sell"].gameObject).onClick = OnSellBtnClick;
        

        originHeightR = mSprites["BgR"].height;
        originHeightL = mSprites["BgL"].height;
        maskHeightR = mSprites["maskR"].height;
        maskHeightL = mSprites["maskL"].height;
    }
    #region Events

    /// <summary>
    /// Moves the package panel far off screen at y 10000 rather than hiding it. It then opens the
    /// item operation panel in decompose mode with all decomposable cards and this card, and
    /// closes.
    /// </summary>
    void OnDecomposeBtnClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick2);

        Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
        panel.transform.localPosition = new Vector3(0f, 10000f, 0f);
        
        Panel_ItemOperation panel_Item = UI.GetPanel<Panel_ItemOperation>();
        List<CardInfo> cardList = PLAYER.DecomposableList();
        panel_Item.Init(Panel_ItemOperation.OptType.Decompose,cardList,myItem.mCardInfo,null);
        panel_Item.SetVisible(true);
        Close();
    }

    /// <summary>
    /// Does nothing but show a message when refining is locked. Otherwise it hands the card uid to
    /// the equipment operation panel, moves the package panel off screen and closes.
    /// </summary>
    void OnEquipRefine(GameObject go)
    {
		
        if (PLAYER.CheckRefineUnlock() == false)
        {
            UI.FloatingBox(TEXT.MESSAGE("Function_Closed"));
            return;
        }

        SOUND.PlaySound(SOUND_PATH.BtnClick2);

        Panel_EquipOperation panel = UI.GetPanel<Panel_EquipOperation>();
        panel.EnterFromEquipDetail(myItem.mCardInfo.uid);
        panel.SetVisible(true,false,false);

        SetVisible(false);
        
        Panel_PackageNew panelPack = UI.GetPanel<Panel_PackageNew>();
        panelPack.transform.localPosition = new Vector3(0f,10000f,0f);
        
        Close();
    }

    /// <summary>
    /// For an equipped item this unequips it, but only while the pack has room, since a count at or
    /// above PackCntMax blocks it. For an unequipped item it equips, unless the comparison found
    /// the slotted item scores higher.
    /// </summary>
    void OnEquipBtnClick(GameObject go)
    {
        if (myItem.mCardInfo.IsEquipped == true)
        {
            if (PLAYER.GetPackgeItemCnt() >= PLAYER.PackCntMax)
            {
                UI.FloatingBox(TEXT.MESSAGE("NOTENOUGH_INVENTORY"));
                return;
            }
			SOUND.PlaySound("Sound/system/pickup");
            myItem.mCardInfo.Unequip(OnUnequip);
        }
        else
        {
            if (mCompareRes == 0)
            {
                UI.FloatingBox(TEXT.MESSAGE("ChangeEquip"));
                return;
            }
            myItem.mCardInfo.Equip(OnEquip);
        }
    }

    /// <summary>
    /// The wait indicator is released whatever the result; the panel closes only on success.
    /// </summary>
    void OnEquip(PKS_ZC_CARD_EQUIP msg)
    {
		
        UI.ReleaseWait();

        if (msg.result == PKS_ZC_CARD_EQUIP.RESULT.SUCCESS)
        {
			SOUND.PlaySound("Sound/system/pickup");
            Close();
        }
    }

    void OnUnequip(PKS_ZC_CARD_UNEQUIP msg)
    {
        if (msg.result == PKS_ZC_CARD_UNEQUIP.RESULT.SUCCESS)
        {
            Close();
        }
    }

    /// <summary>
    /// A high-quality or strengthened item goes through a yes/no box first, and CheckSellMsg then
    /// does the sale. Other items sell at once.
    /// </summary>
    void OnSellBtnClick(GameObject go)
    {
        if (CheckNeedConfirm(myItem.mCardInfo))
        {
            return;
        }
        myItem.mCardInfo.Sell(OnSell);
    }

    /// <summary>
    /// Returns true when a confirmation box was opened, meaning the sale is deferred. Type 4 items
    /// of quality 5 or more are named by quality in the message. A quality above 8 matches no case
    /// and leaves the name empty. Strengthened items are checked only if the quality check did not
    /// already ask.
    /// </summary>
    bool CheckNeedConfirm(CardInfo info)
    {
        bool isConfirm = false;
        if (info.Type == 4 && info.Quality >= 5)
        {
            string lvName = string.Empty;
            switch(info.Quality)
            {
                case 5:
                    lvName = TEXT.MESSAGE("OrangeEquip"); //橘装
                    break;
                case 6:
                    lvName = TEXT.MESSAGE("GoldEquip"); //金装
                    break;
                case 7:
                    lvName = TEXT.MESSAGE("PinkEquip"); //粉装
                    break;
                case 8:
                    lvName = TEXT.MESSAGE("RedEquip"); //红装
                    break;
            }

            string msg = string.Format(TEXT.MESSAGE("ContainHighEquip"), lvName);
            UI.MessageBox_YesNo(msg, CheckSellMsg);
            isConfirm = true;
        }
        if (!isConfirm)
        {
            if (info.IsStrengthened)
            {
                string msg = string.Format(TEXT.MESSAGE("ContainHighEquip"), TEXT.MESSAGE("StrengthenedEquip"));
                UI.MessageBox_YesNo(msg, CheckSellMsg);
                isConfirm = true;
            }
        }
        return isConfirm;
    }

    void CheckSellMsg(bool isYes)
    {
        if (isYes)
        {
            myItem.mCardInfo.Sell(OnSell);
        }
    }

    /// <summary>
    /// Closes only when the first removed uid is this item.
    /// </summary>
    void OnSell(PKS_ZC_CARD_REMOVE msg)
    {
        if (msg.card_uid_list[0] == myItem.mCardInfo.uid)
        {
            Close();
        }
    }

    void Clear()
    {
        Clear(mSprites["BasePropR"].transform);
        Clear(mSprites["MountPropR"].transform);
        Clear(mSprites["RecastPropR"].transform);
        Clear(mSprites["BasePropL"].transform);
        Clear(mSprites["MountPropL"].transform);
        Clear(mSprites["RecastPropL"].transform);

    }

    void Clear(Transform root)
    {
        while (root.childCount > 1)
        {
            UnityEngine.Object.DestroyImmediate(root.GetChild(1).gameObject);
        }

    }

    #endregion

    /// <summary>
    /// Restores the layout to its OnAwake state: it zeroes the cursors, resets heights and the left
    /// column position, and destroys every recorded clone. It then clears the lists so the next
    /// SetPosition starts fresh. Unity's Destroy is deferred to the end of the frame.
    /// </summary>
    void Close()
    {
        myItem.Unselect();
        mCurRightPos = Vector3.zero;
        mCurLeftPos = Vector3.zero;

        mSprites["BgR"].height = originHeightR;
        mSprites["BgL"].height = originHeightL;

        mSprites["maskR"].height = maskHeightR;
        mSprites["maskL"].height = maskHeightL;
        
        leftPanel.transform.localPosition = mLeftOriginPos;

        foreach (GameObject proj in mLeftProp)
        {
            UnityEngine.Object.Destroy(proj);
        }
        
        foreach (GameObject proj in mRightProp)
        {
            UnityEngine.Object.Destroy(proj);
        }

        foreach (GameObject proj in jewelGoListL)
        {
            UnityEngine.Object.Destroy(proj);
        }

        foreach (GameObject proj in jewelGoListR)
        {
            UnityEngine.Object.Destroy(proj);
        }
        foreach (GameObject proj in baptizeGoListL)
        {
            UnityEngine.Object.Destroy(proj);
        }

        foreach (GameObject proj in baptizeGoListR)
        {
            UnityEngine.Object.Destroy(proj);
        }

        foreach (GameObject proj in starsL)
        {
            UnityEngine.Object.Destroy(proj);
        }

        foreach (GameObject proj in starsR)
        {
            UnityEngine.Object.Destroy(proj);
        }

        mLeftProp.Clear();
        mRightProp.Clear();
        jewelGoListL.Clear();
        jewelGoListR.Clear();
        baptizeGoListL.Clear();
        baptizeGoListR.Clear();
        starsL.Clear();
        starsR.Clear();

        SetVisible(false);
    }

	/// <summary>
	/// Any left mouse press while the pointer is not over the equip, sell, reinforce or decompose
	/// button closes the panel. A press inside the panel closes it too, while the button handlers
	/// still receive their own clicks.
	/// </summary>
	void Update()
    {
        if (UICamera.hoveredObject != mSprites["Equip"].gameObject &&
            UICamera.hoveredObject != mSprites["Sell"].gameObject &&
            UICamera.hoveredObject != mSprites["Reinforce"].gameObject &&
            UICamera.hoveredObject != mSprites["Decompose"].gameObject )
        {
            if (Input.GetMouseButtonDown(0))
            {
                Close();
            }
        }
    }
}
