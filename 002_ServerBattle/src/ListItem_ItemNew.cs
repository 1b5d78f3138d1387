/*
 * Drives one item slot widget that can show an inventory card, a pet or a plain resource, each set
 * up through its own Init overload. Awake caches the named child labels and sprites, the toggle
 * and the UI camera, and every Init, SetCount and Reset call looks its children up by those names.
 * Card slots can carry a lock overlay, and Update refills it each frame while the slot sits in the
 * package. Clicking the lock, or turning the toggle on, opens an unlock, detail or preview panel.
 * Several of these panels are placed at the slot's corner that faces the screen centre. Reset
 * returns a pooled slot to a neutral state before another Init.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Share;
using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol.CZ;

public class ListItem_ItemNew : MonoBehaviour
{

    /// <summary>
    /// Child widgets keyed by name, filled in Awake; indexing a name the prefab lacks makes the
    /// dictionary throw KeyNotFoundException.
    /// </summary>
    protected Dictionary<string, UILabel> mLabels;
    protected Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// Null means an empty slot; set by Init(CardInfo) and cleared by Reset.
    /// </summary>
    public CardInfo mCardInfo;
    public PetInfo mPetInfo;
    /// <summary>
    /// Set by the caller before Init(CardInfo). It decides whether the count stays visible, whether
    /// the drag-scroll component survives, whether Update animates the lock and how the detail
    /// panel picks its horizontal side. The pet and resource overloads force it back to false.
    /// </summary>
    public bool inPackage = false;
    /// <summary>
    /// Passed on to the equipment and item detail panels when the toggle turns on.
    /// </summary>
    private bool showDetailBtns = false;


    public CardInfo CardInfo
    {
        get
        {
            return mCardInfo;
        }
    }

    /// <summary>
    /// The overlay is shown only for a card that needs unlocking and has a positive uid. Once the
    /// synced time reaches TotalUnlockTime the overlay stays enabled but drops to alpha 0.01, so
    /// Update keeps checking it.
    /// </summary>
    private void CheckUnlock()
    {
        if (mCardInfo == null)
        {
            mSprites["Unlock"].enabled = false;
            return;
        }
        if (mCardInfo.NeedUnlock && mCardInfo.uid > 0)
        {
            // Assigning onClick instead of adding to it keeps repeated Init calls from stacking
            // handlers.
            UIEventListener.Get(mSprites["Unlock"].gameObject).onClick = OnLockClick;
            DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
            DateTime unlockTime = mCardInfo.TotalUnlockTime;
            mSprites["Unlock"].enabled = true;
            if (now >= unlockTime)
            {
                mSprites["Unlock"].alpha = 0.01f;
            }
            else
            {
                mSprites["Unlock"].alpha = 1f;
            }
        }
        else
        {
            mSprites["Unlock"].enabled = false;
        }
    }

    /// <summary>
    /// Shows the unlock panel, moves it to the slot corner nearest the screen centre and passes it
    /// the direction of that corner.
    /// </summary>
    private void OnLockClick(GameObject obj)
    {
        Panel_ItemUnlock panel = UI.GetPanel<Panel_ItemUnlock>();
        panel.SetVisible(true);

        // Shifts the camera screen point so that the centre of the screen becomes the origin. The
        // sign of x and y then tells which half of the screen the slot sits in.
        Vector2 scrPos = uicamera.WorldToScreenPoint(this.transform.position) - new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
        
        // A slot left of centre gets +1, so the panel opens to its right; a slot right of centre
        // gets -1.
        int xDir = scrPos.x < 0 ? 1 : -1;
        // Inside the package the local x decides instead: a slot at local x 300 is past 238 and
        // opens left, one at 100 opens right.
        if (this.inPackage)
            xDir = this.transform.localPosition.x > 238 ? -1 : 1;
        // Above centre opens downward (-1), below centre opens upward (+1).
        int yDir = scrPos.y > 0 ? -1 : 1;
        
        // Adding and then subtracting localPosition leaves only the half-size offset; with a 120
        // by 120 Bg, left of and above centre, this is (60, -60, 0).
        Vector3 offsetPt = transform.localPosition + new Vector3(xDir * mSprites["Bg"].width * 0.5f, yDir * mSprites["Bg"].height * 0.5f, 0f) - transform.localPosition;
        // TransformVector applies the slot's rotation and scale but not its position, turning the
        // local offset into a world displacement.
        Vector3 detailViewPt = transform.TransformVector(offsetPt);
        panel.transform.position = transform.position + detailViewPt;

        IPanel parentPanel = NGUITools.FindInParents<IPanel>(gameObject);

        // The normalized offset, e.g. (60, -60) to about (0.71, -0.71), tells the panel which
        // diagonal it sits on.
        panel.Init(mCardInfo, (Vector2)offsetPt.normalized);
    }

    /// <summary>
    /// Runs only for package slots whose lock is enabled. fillAmount is the remaining share of
    /// LockSec: 30 seconds left of a 120 second lock gives 0.25. After the unlock time it fades to
    /// alpha 0.01, as CheckUnlock does.
    /// </summary>
    private void Update()
    {
        if (this.inPackage && mSprites["Unlock"].enabled)
        {
            DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
            DateTime unlockTime = mCardInfo.TotalUnlockTime;
            if (now >= unlockTime)
            {
                mSprites["Unlock"].alpha = 0.01f;
            }
            else
            {
                TimeSpan dur = unlockTime - now;
                float fillAmount = (float)dur.TotalSeconds / mCardInfo.LockSec;
                mSprites["Unlock"].fillAmount = fillAmount;
            }
        }
    }

    /// <summary>
    /// When set, turning the toggle on opens the gift panel for this card instead of any detail
    /// panel.
    /// </summary>
    public bool ChristmasGiftMode = false;
    /// <summary>
    /// Fills the slot from a card, or clears it for null. The checkUnlock field is stored first
    /// because CheckItemOnEquip reads it later in this call. When checkUnlock is false the red dot
    /// stays off, and the refine, star and jewel markers skip their feature checks and show
    /// whenever the card qualifies.
    /// </summary>
    public void Init(CardInfo cardInfo, bool showArrow = false, bool showDetailBtns = true, bool checkUnlock = true)
    {
        this.checkUnlock = checkUnlock;

        mCardInfo = cardInfo;
        CheckUnlock();
        this.showDetailBtns = showDetailBtns;
        // These markers are turned off first, so a reused slot keeps none from its previous card.
        mLabels["RefineLevel"].enabled = false;
        mSprites["Event"].enabled = false;
        mSprites["Star"].enabled = false;
        mSprites["Jewel"].enabled = false;
        if (mCardInfo != null)
        {
            mLabels["Count"].text = mCardInfo.CurrentCount.ToString();
            UI.UpdateItemIconSprite(mSprites["Icon"], mCardInfo.AtlasName, mCardInfo.IconName);
            // Type 1 hides the count and shows the equipped marker only if IsEquipped. Other types
            // hide the count when pileMaxNum is 1.
            if (mCardInfo.Type == 1)
            {
                mLabels["Count"].text = string.Empty;
                UI.UpdateItemIconSprite(mSprites["Equip"], mCardInfo.AtlasName, "isEquip");
                mSprites["Equip"].enabled = mCardInfo.IsEquipped;
            }
            else
            {
                mSprites["Equip"].enabled = false;
                if (mCardInfo.pileMaxNum == 1)
                {
                    mLabels["Count"].text = string.Empty;
                }
            }
            if (mCardInfo.LevelDesc != string.Empty)
            {
                mLabels["Level"].text = mCardInfo.LevelDesc;
            }
            else
            {
                mLabels["Level"].text = string.Empty;
            }
            if (checkUnlock)
            {
                // The red dot shows for an openable box inside the package, for any IsEquipReel
                // card, or for an equipped card whose event PLAYER reports.
                if ((mCardInfo.IsBox && mCardInfo.CanOpenBox && this.inPackage) ||
                    mCardInfo.IsEquipReel || (mCardInfo.IsEquipped && PLAYER.CheckEquipEvent(mCardInfo)))
                {
                    mSprites["Event"].enabled = true;
                }
                else
                {
                    mSprites["Event"].enabled = false;
                }
            }
            else
            {
                mSprites["Event"].enabled = false;
            }

            // Init only ever hides the arrow; with showArrow true it keeps whatever state it
            // already had.
            if (!showArrow)
            {
                mSprites["Arrow"].enabled = false;
            }

            bool show = !checkUnlock || PLAYER.CheckRefineUnlock();
            if(show)
            {
                // Shows text such as +3 only for equipped equipment with refine level 1 or more.
                if (this.mCardInfo.IsEquipped && this.mCardInfo.Type == (int)GS_ZC_NOTIFY_INVEN_CHANGE.INVEN_EQUIP && mCardInfo.RefineLevel >=1 )
                {
                    mLabels["RefineLevel"].enabled = true;
                    mLabels["RefineLevel"].text = "+" + this.mCardInfo.RefineLevel;
                }
            }
            
        }
        else
        {
            // An empty slot cannot be clicked.
            this.collider.enabled = false;
            mSprites["Arrow"].enabled = false;
        }
        // Any non-null card re-enables the collider, undoing a disabled state left by an earlier
        // empty Init.
        if (mCardInfo != null)
        {
            this.collider.enabled = true;
        }
        UpdateBorder(mCardInfo);


        // Outside the package the count is blanked and the drag-scroll component is destroyed at
        // once; only equipped equipment then gets the star and jewel markers.
        if (!inPackage)
        {
            mLabels["Count"].text = string.Empty;
            UnityEngine.Object.DestroyImmediate(GetComponent<UIDragScrollView>());

            if (mCardInfo != null && mCardInfo.Type == (int)GS_ZC_NOTIFY_INVEN_CHANGE.INVEN_EQUIP && mCardInfo.IsEquipped)
            {
                CheckItemOnEquip();
            }
        }

    }
    /// <summary>
    /// Spawns a quality frame effect as a child of the slot when quality is above 3. Cards and
    /// SubType 3 pets share one prefab family, and other pets use another. Qualities past 8 take
    /// each family's default prefab. A layer other than UI is applied to the whole effect
    /// hierarchy.
    /// </summary>
    public void setEff(bool isPet,string layer = "UI")
    {
        GameObject effect = null;
        if (!isPet && mCardInfo != null && mCardInfo.Quality > 3)
        {
            switch (mCardInfo.Quality)
            {
                case 4:
                    effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_zi", transform);
                    break;
                case 5:
                    effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_cheng", transform);
                    break;
                case 6:
                    effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_jin", transform);
                    break;
                case 7:
                    effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_fen", transform);
                    break;
                case 8:
                    effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_hong", transform);
                    break;
                default:
                    effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_hong", transform);
                    break;

            }
        }
        else if (isPet && mPetInfo != null && mPetInfo.Quality > 3)
        {
            if (mPetInfo.SubType == 3)
            {
                switch (mPetInfo.Quality)
                {
                    case 4:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_zi", transform);
                        break;
                    case 5:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_cheng", transform);
                        break;
                    case 6:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_jin", transform);
                        break;
                    case 7:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_fen", transform);
                        break;
                    case 8:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_hong", transform);
                        break;
                    default:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjukuang_hong", transform);
                        break;
                }
            }
            else
            {
                switch (mPetInfo.Quality)
                {
                    case 4:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjuyuan_zi", transform);
                        break;
                    case 5:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjuyuan_cheng", transform);
                        break;
                    case 6:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjuyuan_jin", transform);
                        break;
                    case 7:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjuyuan_fen", transform);

                        break;
                    case 8:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjuyuan_hong", transform);

                        break;
                    default:
                        effect = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_lingju/Eff_UI_lingjuyuan", transform);
                        break;
                }
            }
        }
        if (effect != null && layer != "UI")
            ZooUtil.ChangeLayersRecursively(effect.transform, LayerMask.NameToLayer(layer));
        UIAdapterUtil.SetParticleEffectAdapter(effect);
    }

    /// <summary>
    /// Sets the slot up as a pet. Every direct child UIWidget is disabled first, and then only the
    /// highlight, border and icon are turned back on, plus the background for SubType 3. A count of
    /// 0 or less leaves the count label off. SubType 3 pets get a 110 icon with a background; other
    /// pets get a 120 icon and border depth 7.
    /// </summary>
    public void Init(PetInfo petInfo, int count = 0)
    {
        mPetInfo = petInfo;
        foreach (Transform child in transform)
        {
            if (child.gameObject.GetComponent<UIWidget>() != null)
            {
                child.gameObject.GetComponent<UIWidget>().enabled = false;
            }
        }
        mSprites["Highlight"].enabled = true;
        mSprites["Border"].enabled = true;
        this.collider.enabled = true;
        if (count > 0)
        {
            mLabels["Count"].enabled = true;
            mLabels["Count"].text = count.ToString();
        }
        if (petInfo != null)
        {
            mSprites["Icon"].enabled = true;
            UI.UpdateItemIconSprite(mSprites["Icon"], petInfo.AtlasName, petInfo.IconName);
        }
        UpdateBorder(mPetInfo);

        if (petInfo != null && petInfo.SubType == 3)
        {
            mSprites["Icon"].SetDimensions(110, 110);
            mSprites["Bg"].enabled = true;
        }
        else
        {
            mSprites["Icon"].SetDimensions(120, 120);
            mSprites["Border"].depth = 7;
        }
        inPackage = false;
        // isPet sends later toggle clicks to the pet preview panel.
        isPet = true;
    }
    protected bool isResource = false;
    protected bool isPet = false;
    public int resID = 0;

    /// <summary>
    /// Sets the slot up as a resource with the same disable-all-children start as the pet overload.
    /// resID 1 shows only the EXP label. A handful of listed IDs get fixed ResIcon sprites and
    /// sizes. Any other ID takes its atlas and icon from Coin. With showCnt false the amount is
    /// blanked but its label stays enabled.
    /// </summary>
    public void Init(int resID, int count, bool showCnt = true)
    {
        this.resID = resID;
        foreach (Transform child in transform)
        {
            if (child.gameObject.GetComponent<UIWidget>() != null)
            {
                child.gameObject.GetComponent<UIWidget>().enabled = false;
            }
        }
        mSprites["Bg"].enabled = true;
        mSprites["Highlight"].enabled = true;
        mSprites["Border"].enabled = true;

        mSprites["ResIcon"].enabled = true;
        mLabels["ResCount"].enabled = true;
        if (!showCnt)
        {
            mLabels["ResCount"].text = string.Empty;
        }
        else
        {
            mLabels["ResCount"].text = count.ToString();
        }
        this.collider.enabled = true;
        if (resID == 1)
        {
            mLabels["EXP"].enabled = true;
            mSprites["Icon"].enabled = false;
            mSprites["ResIcon"].enabled = false;
        }
        else if (resID == 3)
        {
            mSprites["ResIcon"].spriteName = "scoin";
            mSprites["ResIcon"].SetDimensions(79, 79);
        }
        else if (resID == 14)
        {
            mSprites["ResIcon"].spriteName = "sfashcoin";
            mSprites["ResIcon"].SetDimensions(86, 86);
        }
        else if (resID == 4)
        {
            mSprites["ResIcon"].spriteName = "DiamondReward";
            mSprites["ResIcon"].SetDimensions(86, 86);
        }
        else if (resID == 38)
        {
            mSprites["ResIcon"].spriteName = "M007";
            mSprites["ResIcon"].SetDimensions(55, 55);
        }
        else if (resID == 36)
        {
            mSprites["ResIcon"].spriteName = "M005";
            mSprites["ResIcon"].SetDimensions(55, 55);
        }
        else if (resID == 37)
        {
            mSprites["ResIcon"].spriteName = "reward_37";
            mSprites["ResIcon"].SetDimensions(55, 55);
        }
        else
        {
            mLabels["EXP"].enabled = false;
            mSprites["Icon"].enabled = true;
            UI.UpdateItemIconSprite(mSprites["Icon"], Coin.QueryCoinAtlas(resID), Coin.QueryCoinIcon(resID));
        }
        
        inPackage = false;
        // isResource sends later toggle clicks to the resource detail panel.
        isResource = true;
    }

    /// <summary>
    /// Strips the frame and background, sizes the icon to 83x85 for isMiddle or 76x78 otherwise,
    /// and moves the jewel, star and red dot markers to fixed badge positions.
    /// </summary>
    public void BadgeStyle(bool isMiddle = false)
    {
        mSprites["Highlight"].enabled = false;
        mSprites["Border"].enabled = false;
        mSprites["Bg"].enabled = false;
        if (isMiddle)
        {
            mSprites["Icon"].SetDimensions(83, 85);
        }
        else
        {
            mSprites["Icon"].SetDimensions(76, 78);
        }
        mSprites["Jewel"].transform.localPosition = new Vector2(0, -24);
        mSprites["Star"].transform.localPosition = new Vector2(-25, 26);
        mSprites["Event"].transform.localPosition = new Vector2(28, 25);
    }

    /// <summary>
    /// Shows progress such as 3/5 in red while curCnt is below needCnt, and in green once it
    /// reaches it.
    /// </summary>
    public void SetCount(int curCnt, int needCnt)
    {
        mLabels["ResCount"].enabled = true;
        mLabels["ResCount"].text = curCnt + "/" + needCnt;

        if (curCnt < needCnt)
        {
            mLabels["ResCount"].color = new Color(1f, 94f / 255, 94f / 255);
        }
        else
        {
            mLabels["ResCount"].color = new Color(148f / 255, 1f, 66f / 255);
        }
    }

    public void SetCount(int count)
    {
        mLabels["ResCount"].enabled = true;
        mLabels["ResCount"].text = "x" + count;
    }
    /// <summary>
    /// An empty string blanks the label; anything else gets an x prefix, so "12" shows as x12.
    /// Unlike the int overloads, this writes Count, not ResCount.
    /// </summary>
    public void SetCount(string str)
    {
        mLabels["Count"].enabled = true;
        if (str == string.Empty)
        {
            mLabels["Count"].text = string.Empty;
        }
        else
        {
            mLabels["Count"].text = "x" + str;
        }
    }
    /// <summary>
    /// Init removes this component for slots outside the package, so the component only stays if
    /// this is called after that Init.
    /// </summary>
    public void EnableDrag()
    {
        gameObject.AddComponent<UIDragScrollView>();
    }

    public void HideRedDot()
    {
        mSprites["Event"].enabled = false;
    }

    #region 内部方法

    /// <summary>
    /// Star and jewel markers for equipped equipment, each gated by its feature check unless
    /// checkUnlock is false.
    /// </summary>
    private void CheckItemOnEquip()
    {
        bool show = !checkUnlock || PLAYER.CheckRaiseStarUnlock();
        if (show)
        {
            this.mSprites["Star"].enabled = true;
            // Tiers come in steps of 8, and an exact multiple stays in the tier below: Star 8
            // gives tier 0 (white), Star 9 gives tier 1 (green) and Star 0 stays at 0.
            int level = mCardInfo.Star / 8;
            int remainder = mCardInfo.Star % 8;
            if (remainder == 0 && level > 0)
            {
                level--;
            }
            mSprites["Star"].spriteName = GetStarColor(level);
        }

        show = !checkUnlock || PLAYER.CheckInlayUnlock();
        if (show)
        {
            this.mSprites["Jewel"].enabled = true;
            // The jewel marker uses the small icon of MaxLevelJewel, and hides when there is none.
            CardInfo jewel = mCardInfo.MaxLevelJewel;
            if (jewel != null)
            {
                UI.UpdateItemIconSprite(mSprites["Jewel"], jewel.AtlasName, "materail_" + jewel.ID + "_s");
            }
            else
            {
                mSprites["Jewel"].enabled = false;
            }
        }
        
    }


    /// <summary>
    /// Caches the element maps, the toggle, the UI root and the UI camera that Init and the click
    /// handlers rely on. The lookups expect scene objects at UI Root and UI Root/Camera.
    /// optionCanBeNone lets the toggle switch off without another option turning on.
    /// </summary>
    private void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        myTog = GetComponent<UIToggle>();
        uiroot = GameObject.Find("UI Root").GetComponent<UIRoot>();
        uicamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
        myTog.optionCanBeNone = true;
        mSprites["Unlock"].enabled = false;
    }

    /// <summary>
    /// For a slot inside an enabled scroll view whose parent has children named left and right, or
    /// top and bottom, every particle system and renderer below the slot gets an EffCtrl if it
    /// lacks one. Start runs once, so effects spawned afterwards get none.
    /// </summary>
    void Start()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if(sv && sv.enabled)
        {
            Transform svTrans = sv.transform.parent.Find("left");
            Transform rsTrans = sv.transform.parent.Find("right");

            Transform topTrans = sv.transform.parent.Find("top");
            Transform bottomTrans = sv.transform.parent.Find("bottom");
            if ((svTrans && rsTrans) || (topTrans && bottomTrans))
            {
                UnityEngine.ParticleSystem[] pss = this.transform.GetComponentsInChildren<UnityEngine.ParticleSystem>();
                foreach (UnityEngine.ParticleSystem ps in pss)
                {
                    if(!ps.GetComponent<EffCtrl>())
                        ps.gameObject.AddComponent<EffCtrl>();
                }

                Renderer[] renderers = this.transform.GetComponentsInChildren<Renderer>();
                foreach (Renderer r in renderers)
                {
                    if (!r.GetComponent<EffCtrl>())
                        r.gameObject.AddComponent<EffCtrl>();
                }
            }
        }
    }

    /// <summary>
    /// Both overloads give a null entry the plain white frame; otherwise PLAYER picks the frame.
    /// </summary>
    private void UpdateBorder(CardInfo info)
    {
        if (info == null)
        {
            mSprites["Border"].spriteName = "white";
        }
        else
        {
            PLAYER.UpdateItemEdge(mSprites["Border"], info);
        }
    }

    private void UpdateBorder(PetInfo info)
    {
        if (info == null)
        {
            mSprites["Border"].spriteName = "white";
        }
        else
        {
            PLAYER.UpdateItemEdge(mSprites["Border"], info);
        }
    }

    /// <summary>
    /// Maps tiers 0 to 7 to sprite names; any other tier, negative ones included, falls back to
    /// star_black.
    /// </summary>
    private string GetStarColor(int level)
    {
        string color = "star_black";
        switch (level)
        {
            case 0:
                color = "star_white";
                break;
            case 1:
                color = "star_green";
                break;
            case 2:
                color = "star_blue";
                break;
            case 3:
                color = "star_purple";
                break;
            case 4:
                color = "star_orange";
                break;
            case 5:
                color = "star_gold";
                break;
            case 6:
                color = "star_pink";
                break;
            case 7:
                color = "star_red";
                break;
        }
        return color;
    }
    private UIToggle myTog;
    /// <summary>
    /// Switching off works on its own because Awake set optionCanBeNone.
    /// </summary>
    public void Unselect()
    {
        if (myTog != null)
        {
            myTog.value = false;
        }
    }

    /// <summary>
    /// Empty or single-space text hides the tip child. Any other text activates it, re-enables its
    /// widget (which the pet and resource Init overloads disable) and writes the text to its Label
    /// child.
    /// </summary>
    public void EnableYellowTip(string str)
    {
        GameObject tip = transform.FindChild("Sprite_YellowTip").gameObject;
        if(str == string.Empty || str == " ")
        {
            tip.SetActive(false);
        }
        else
        {
            tip.SetActive(true);
            tip.GetComponent<UIWidget>().enabled = true;
            tip.transform.FindChild("Label").GetComponent<UILabel>().text = str;
        }
    }
    
    protected Camera uicamera;
    protected UIRoot uiroot;
    
    /// <summary>
    /// Acts only when this slot's own toggle fires and is now on, so switching off, or another
    /// toggle's event, does nothing. Christmas mode is checked first, then resource, then pet, then
    /// equipment by card Type, then any other item. The resource and pet checks come before
    /// mCardInfo is read, since those Init overloads never set it.
    /// </summary>
    public void OnValueChage()
    {
        if (UIToggle.current == myTog && myTog.value)
        {
            if (ChristmasGiftMode)
            {
                Panel_ChrismasGift panel = UI.GetPanel<Panel_ChrismasGift>();
                panel.Init(mCardInfo);
                panel.SetVisible(true);
            }
            else
            {
                // Same side choice and corner offset as OnLockClick.
                Vector2 scrPos = uicamera.WorldToScreenPoint(this.transform.position) - new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);

                int xDir = scrPos.x < 0 ? 1 : -1;
                if (this.inPackage)
                    xDir = this.transform.localPosition.x > 238 ? -1 : 1;
                int yDir = scrPos.y > 0 ? -1 : 1;

                Vector3 offsetPt = transform.localPosition + new Vector3(xDir * mSprites["Bg"].width * 0.5f, yDir * mSprites["Bg"].height * 0.5f, 0f) - transform.localPosition;
                Vector3 detailViewPt = transform.TransformVector(offsetPt);

                if (isResource)
                {
                    Panel_ResourceDetail panel = UI.GetPanel<Panel_ResourceDetail>();
                    panel.SetVisible(true);
                    // The resource panel goes to a fixed local position instead of beside the
                    // slot, but still gets the direction.
                    panel.transform.localPosition = new Vector3(-179, 123);
                    panel.Init(this, (Vector2)offsetPt.normalized);
                }
                else if (isPet)
                {
                    Panel_PetPreviewNew panel = UI.GetPanel<Panel_PetPreviewNew>();
                    PetInfoNew ei = new PetInfoNew(mPetInfo.ID, 1, 1);
                    ei.PieceCount = -1; //预览专用
                    if (mPetInfo.isPiece)
                    {
                        panel.Init(ei,false,false,false);
                    }
                    else
                    {
                        panel.Init(ei,false,true, false);
                    }
                    panel.SetVisible(true);
                    // Inside a VIP panel, that panel's layer is switched back to UI after the
                    // preview opens.
                    Panel_VIP vp = this.gameObject.GetComponentInParent<Panel_VIP>();
                    if (vp)
                    {
                        vp.ChangeLayerToUI();
                    }
                }
                else if (mCardInfo.Type == (int)GS_ZC_NOTIFY_INVEN_CHANGE.INVEN_EQUIP)
                {
                    bool emptyEquip = false;
                    // True when the card's equip slot holds nothing, or when a slot shown outside
                    // the package is not the item equipped there. For example, slot holding uid 5
                    // and this card uid 7 outside the package gives true.
                    if (PLAYER.equipSlots[mCardInfo.ItemType] == 0 || (PLAYER.equipSlots[mCardInfo.ItemType] != mCardInfo.uid && !inPackage))
                    {
                        emptyEquip = true;
                    }

                    Panel_EquipDetail panel = UI.GetPanel<Panel_EquipDetail>();
                    panel.SetVisible(true);
                    panel.transform.position = transform.position + detailViewPt;
                    panel.Init(this, (Vector2)offsetPt.normalized, showDetailBtns, emptyEquip);
                    UIPanel parentPanel = NGUITools.FindInParents<UIPanel>(gameObject);
                }
                else
                {
                    Panel_ItemDetail panel = UI.GetPanel<Panel_ItemDetail>();
                    panel.SetVisible(true);
                    panel.transform.position = transform.position + detailViewPt;
                    // Fixed cell position passed as x,y text.
                    string cellPos = "-179,123";
                    IPanel parentPanel = NGUITools.FindInParents<IPanel>(gameObject);
                    panel.Init(this, (Vector2)offsetPt.normalized, showDetailBtns, false,parentPanel,cellPos);
                }
            }
            
        }
    }

    //从缓存取出对象，进行重置
    public void Reset()
    {
        // Turns the base sprites back on and clears all card, pet and resource state. Labels, the
        // arrow and icon sizes are not restored, so the next Init must set whatever it shows.
        mSprites["Icon"].enabled = true;
        mSprites["Event"].enabled = false;
        mSprites["Bg"].enabled = true;
        mSprites["Highlight"].enabled = true;
        mSprites["Equip"].enabled = false;
        mSprites["Border"].enabled = true;
        mSprites["Star"].enabled = true;
        mSprites["Jewel"].enabled = true;
        mSprites["ResIcon"].enabled = false;
        mSprites["Unlock"].enabled = true;
        mSprites["Border"].spriteName = "white";
        mCardInfo = null;
        mPetInfo = null;
        inPackage = false;
        showDetailBtns = false;
        isResource = false;
        isPet = false;
        resID = 0;
        checkUnlock = false;
    }
    /// <summary>
    /// Stored by Init(CardInfo); here it is read only by CheckItemOnEquip.
    /// </summary>
    private bool checkUnlock = false;

    #endregion
}
