/*
 * A list cell that shows one pet's icon and quality border, plus a piece count for pets of
 * sub-type 2, and toggles the pet's selection when the icon is clicked. Awake fills the name-keyed
 * widget dictionaries and wires the icon click, so it must run before Init reads them. With type
 * 0, a click asks the pet to enter or leave fighting. Any other type toggles the cell as a
 * material on the pet-quality panel, subject to that panel's CanSelect check on the pet's EXP.
 */
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;
using DataProperty;


public class ListItem_PetItem : MonoBehaviour
{
    public PetInfoNew petInfo;
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Tracks whether the Ok check and Mask overlay are on; Init seeds it from IsEquip, so an
    /// equipped pet starts out selected.
    /// </summary>
    public bool isSelected;
    /// <summary>
    /// 0 routes clicks to the fighting request, and any other value routes them to
    /// Panel_PetQuality; it is set only in Init.
    /// </summary>
    private int myType;

    public UISprite Icon { get { return mSprites["Icon"]; } }

    /// <summary>
    /// Shared by every cell; it is called after a successful material selection, and only when its
    /// Done has been set.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    public void Init(PetInfoNew petInfo, int type = 0)
    {
        this.myType = type;
        this.petInfo = petInfo;
        this.myType = type;

        UI.UpdateItemIconSprite(mSprites["Icon"], petInfo.AtlasName, petInfo.IconName);
        mSprites["Border"].spriteName = petInfo.QualityBorder;
        // The overlay reuses the icon's sprite name, so it has the same image as the icon.
        mSprites["Mask"].spriteName = mSprites["Icon"].spriteName;

        isSelected = petInfo.IsEquip;
        if (isSelected)
        {
            mSprites["Ok"].enabled = true;
            mSprites["Mask"].enabled = true;
        }
        else
        {
            mSprites["Ok"].enabled = false;
            mSprites["Mask"].enabled = false;
        }

        // Only sub-type 2 pets holding at least one piece show the label; for example, 5 pieces
        // shows "x5".
        if (petInfo.SubType == 2 && petInfo.PieceCount > 0)
        {
            mLabels["Count"].enabled = true;
            mLabels["Count"].text = "x" + petInfo.PieceCount.ToString();
        }
    }

    public void Select()
    {
        SOUND.PlaySound("Sound/system/button_pick_up");

        isSelected = true;
        mSprites["Ok"].enabled = true;
        mSprites["Mask"].enabled = true;
    }

    /// <summary>
    /// Hides the check and overlay but leaves isSelected unchanged, so the next click still toggles
    /// from the stored flag.
    /// </summary>
    public void DisableCollider()
    {
        mSprites["Ok"].enabled = false;
        mSprites["Mask"].enabled = false;
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(mSprites["Icon"].gameObject).onClick = OnIconClick;
    }

    private void OnIconClick(GameObject go)
    {
        if (this.myType == 0)
        {
            // The flag flips before the slot check, which only applies when equipping. When the
            // slots are full, the flip is undone and no request is sent.
            isSelected = !isSelected;
            if (!isSelected || PLAYER.CanEquipPet())
            {
                // This branch leaves the sprites alone; OnFighting refreshes Panel_PetSelect when
                // the server reply arrives.
                this.petInfo.Fighting(isSelected, this.OnFighting);
            }
            else
            {
                isSelected = false;
                UI.FloatingBox(TEXT.MESSAGE("PetFSlotIsFull"));
            }
        }
        else
        {
            // Material mode makes no server call; the flag flips first and is reverted if
            // CanSelect refuses.
            isSelected = !isSelected;
            Panel_PetQuality pan = UI.GetPanel<Panel_PetQuality>();
            if (isSelected)
            {
                if (pan.CanSelect(this.petInfo.EXP))
                {
                    SOUND.PlaySound("Sound/system/button_pick_up");
                    mSprites["Ok"].enabled = true;
                    mSprites["Mask"].enabled = true;

                    if (GuideDoneList.Done != null)
                    {
                        GuideDoneList.Done();
                    }
                }
                else
                {
                    isSelected = false;
                    UI.FloatingBox(TEXT.MESSAGE("PetHighestQualityEXP"));
                }
            }
            else
            {
                mSprites["Ok"].enabled = false;
                mSprites["Mask"].enabled = false;
            }

            // Runs after every click in this mode, including a refused selection.
            pan.Invalidate();
        }
    }

    private void OnFighting(PKS_ZC_PET_FIGHTING msg)
    {
        Panel_PetSelect pans = UI.GetPanel<Panel_PetSelect>();
        pans.Invalidate();
    }
}
