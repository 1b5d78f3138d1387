/*
 * Shows one reward or monster icon in a dungeon list. Before OnAvalidate runs, the caller sets the
 * public Atlas, Icon, Num and flags and calls SetData and SetType. OnAvalidate styles the icon by
 * type. ITEM and PET build a card or pet info from the data to set the border edge, then hide the
 * boss mark and background. MONSTER resizes the icon, hides the border and shows the boss mark
 * from isBoss. Clicking copies these fields into Panel_DungeonItemInfo and opens it above the
 * enclosing UIPanel. PlayItemAnimator is a coroutine that waits, plays a sound and starts an
 * animator with a loaded controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataProperty;


public class ListItem_DungeonItem : MonoBehaviour
{

    public enum ItemType
    {
        MONSTER,
        ITEM,
        PET,
    }

    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;

    public string Num = string.Empty;
    public string Atlas;
    public string Icon;
    public bool isBoss;
    public bool isPiece;
    public Vector3 IconPos;

    /// <summary>
    /// This offset is added to the item's world position to place the info popup: 0.15 on x and 0.4
    /// on y.
    /// </summary>
    private Vector3 OffsetPos = new Vector3(0.15f, 0.4f, 0f);

    private DataProperty.Data mData = null;

    private ItemType mType;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    public void SetData(DataProperty.Data data)
    {
        mData = data;
    }

    public void SetType(ItemType type)
    {
        mType = type;
    }

    /// <summary>
    /// Must run after SetData and SetType, because the ITEM and PET branches pass mData to the info
    /// constructors.
    /// </summary>
    public void OnAvalidate(bool playAnim = false)
    {
        UI.UpdateItemIconSprite(mSprites["Icon"], Atlas, Icon);
        string atlas = string.Empty;
        Share.CardInfo card = null;
        Share.PetInfo pet = null;

        if (mType == ItemType.ITEM)
        {
            card = new Share.CardInfo(mData);

            PLAYER.UpdateItemEdge(mSprites["Border"], card);


            mSprites["Border"].depth = 3;

            mSprites["isBoss"].enabled = false;

            mSprites["BG"].alpha = 0;
        }
        else if (mType == ItemType.PET)
        {
            // The PET branch enlarges the icon to 120 and shrinks the border to 90 before the pet
            // edge is applied.
            mSprites["Icon"].SetDimensions(120, 120);
            mSprites["Border"].SetDimensions(90, 90);
            pet = new Share.PetInfo(mData);
            PLAYER.UpdateItemEdge(mSprites["Border"], pet);
            mSprites["isBoss"].enabled = false;
            mSprites["BG"].alpha = 0;
        }
        else
        {
            // Any type other than ITEM or PET, which here means MONSTER, takes this branch and
            // uses the BG sprite as its frame in place of Border.
            mSprites["Icon"].transform.localPosition = new Vector3(0, 2, 0);
            var iconsprite = mSprites["Icon"].atlas.GetSprite(mSprites["Icon"].spriteName);
            mSprites["Icon"].SetDimensions(109, 109);
            mSprites["BG"].spriteName = "border";
            mSprites["Border"].alpha = 0;
            if (isBoss)
            {
                mSprites["isBoss"].enabled = true;
            }
            else {
                mSprites["isBoss"].enabled = false;
            }
        }

        // An empty Num leaves the label's existing text unchanged; otherwise "5" is shown as "x5".
        if (Num != string.Empty)
        {
            mLabels["Num"].text = "x" + Num;
        }

        Animator component = transform.GetComponent<Animator>();
        if (component != null)
        {
            // The animator is only ever switched on here, never off, so with playAnim false it
            // keeps whatever state it already had.
            if (playAnim)
            {
                component.enabled = true;
            }
        }
    }

    void OnClick()
    {
        Panel_DungeonItemInfo itemInfo = UI.GetPanel<Panel_DungeonItemInfo>();
        itemInfo.DataInfo = mData;
        itemInfo.Type = mType;
        itemInfo.Atlas = Atlas;
        itemInfo.isBoss = isBoss;
        itemInfo.isPiece = isPiece;
        itemInfo.IconPos = IconPos;

        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        // The popup gets a depth two above the nearest parent panel's depth so it draws over the
        // list; for example, depth 10 gives 12.
        itemInfo.SetDepth(panel.depth + 2);
        itemInfo.Init();
        itemInfo.SetVisible(true);
        itemInfo.SetPos(this.transform.position + OffsetPos);       

        
    }
    public IEnumerator PlayItemAnimator(float delaytime, string Controller)
    {
        // The sound plays after the delay even when no Animator is attached.
        yield return new WaitForSeconds(delaytime);
        SOUND.PlaySound("Sound/system/dun_complete1");
        Animator uiAnimator = this.GetComponent<Animator>();
        if (uiAnimator != null)
        {
            uiAnimator.runtimeAnimatorController = Singleton<ResManager>.inst.ResLoad(Controller, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            uiAnimator.enabled = true;
        }
    }
}
