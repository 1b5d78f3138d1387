/*
 * Shows a detail popup for one material slot of an equipment reinforcement: the material's icon,
 * name, owned count, required slot level and attribute. Before opening, callers fill SlotID,
 * EquipSlotID, MaterialData, NatureData, ReInforceData and Status. Each refresh runs UpdateStatus,
 * which picks the visible buttons and stores an action in confirmCallBack, and then
 * UpdateSlotInfo. Both enabled buttons go through OnClickConfirm, which runs the stored action:
 * activating the slot on the server, opening Panel_EquipCombine, opening the material source
 * panel, or just closing.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;


public class Panel_EquipMaterialDetail : IPanel
{
    /// <summary>
    /// Slot number used to build ReInforceData column names and sent in the activation request.
    /// </summary>
    public int SlotID = -1;
    public int EquipID = -1;
    /// <summary>
    /// Index into PLAYER.equipSlots that selects the equipped item owning this slot.
    /// </summary>
    public int EquipSlotID = -1;
    public Data MaterialData;     //Item信息
    public Data NatureData;       //熟练度信息
    public Data ReInforceData;    //重铸信息,包含该格子,熟练度等信息
    public ListItem_EquipReInforceSlot.STATUS Status;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private delegate void ActionCallback();
    /// <summary>
    /// Set only by UpdateStatus. ACTIVENOLEVEL and REINFORCENOLEVEL leave it unchanged but show
    /// only BtnDisable, which has no click handler, so an older action cannot run from those
    /// states.
    /// </summary>
    private ActionCallback confirmCallBack;


    protected override void OnAwake()
    {
        UI.AddPanel<Panel_EquipMaterialDetail>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick += OnClickMask;
        UIEventListener.Get(mSprites["BtnEnable"].gameObject).onClick += OnClickConfirm;
        // Both buttons share one handler, and the action it runs depends on the Status used in the
        // last refresh.
        UIEventListener.Get(mSprites["BtnConfirm"].gameObject).onClick += OnClickConfirm;
    }
    protected override void OnInvalidate()
    {
        UpdateStatus();
        UpdateSlotInfo();
    }
    protected override void OnOpen()
    {
        Invalidate();
    }
    private void OnClickMask(GameObject go)
    {
        SetVisible(false);
    }
    //////////////////////////////////////////////////////////////////////////
    private void OnClickConfirm(GameObject go)
    {
        confirmCallBack();
    }
    private void UpdateSlotInfo()
    {
        int ID = MaterialData.ID;
        int count = 0;
        UI.UpdateItemIconSprite(mSprites["Icon"], MaterialData.GetString("AtlasName"), MaterialData.GetString("icon"));
        mLabels["Name"].text = MaterialData.GetString("ItemName");
        // Takes the pileNum of the first matching inventory entry and stops, so only one stack is
        // counted.
        foreach (Share.CardInfo i in PLAYER.inven.Values)
            if (i.type_id == ID)
            {
                count = i.pileNum;
                break;
            }
        // Zero shows in red and any positive count in green, between the beige Own text and unit
        // text.
        if (count <= 0)
            mLabels["OwnVal"].text = COLOR.NBeige + TEXT.LABEL("Own") + COLOR.NEnd + COLOR.NRed + count + COLOR.NEnd + COLOR.NBeige + TEXT.LABEL("UnitJian") +COLOR.NEnd;
        else
            mLabels["OwnVal"].text = COLOR.NBeige + TEXT.LABEL("Own") + COLOR.NEnd + COLOR.NGreen + count + COLOR.NEnd + COLOR.NBeige + TEXT.LABEL("UnitJian") + COLOR.NEnd;
        mLabels["Des"].text = MaterialData.GetString("Description");
        // Column names are built from SlotID: SlotID 2 reads slot2Level here and attrNumslot2
        // below.
        mLabels["LevelVal"].text =  ReInforceData.GetInt("slot" + SlotID + "Level").ToString();
        mLabels["PropDes"].text =   NatureData.GetString("NameCN");
        mLabels["PropVal"].text =   ReInforceData.GetInt("attrNumslot" + SlotID).ToString();
    }
    private void UpdateStatus()
    {
        mSprites["BtnEnable"].gameObject.SetActive(false);
        mSprites["BtnDisable"].gameObject.SetActive(false);
        mSprites["BtnConfirm"].gameObject.SetActive(false);
        mSprites["BtnEnableLight"].gameObject.SetActive(false);

        // Level colors start green on every refresh and only the two NOLEVEL states turn them red,
        // so a red state never carries over.
        mLabels["Level"].color = COLOR.LightGreenColor;
        mLabels["LevelVal"].color = COLOR.LightGreenColor;

        if (Status == ListItem_EquipReInforceSlot.STATUS.ACTIVE)
        {
            mLabels["Content"].text = TEXT.LABEL("Active");
            mLabels["Content"].effectColor = new Color(0.235f, 0.344f, 0.196f);
            mSprites["BtnEnable"].gameObject.SetActive(true);
            mSprites["BtnEnableLight"].gameObject.SetActive(true);
            SetCallBack(Active);
        }
        else if (Status == ListItem_EquipReInforceSlot.STATUS.ACTIVENOLEVEL)
        {
            mLabels["Level"].color = COLOR.LightRedColor;
            mLabels["LevelVal"].color = COLOR.LightRedColor;
            mLabels["Content"].text = TEXT.LABEL("Active");
            mSprites["BtnDisable"].gameObject.SetActive(true);
        }
        else if (Status == ListItem_EquipReInforceSlot.STATUS.REINFORCENOLEVEL)
        {
            mLabels["Level"].color = COLOR.LightRedColor;
            mLabels["LevelVal"].color = COLOR.LightRedColor;
            mLabels["Content"].text = TEXT.LABEL("CombineForm");
            mSprites["BtnDisable"].gameObject.SetActive(true);
        }
        else if (Status == ListItem_EquipReInforceSlot.STATUS.REINFORCE)
        {
            mLabels["Content"].text = TEXT.LABEL("CombineForm");
            mSprites["BtnEnable"].gameObject.SetActive(true);
            SetCallBack(Combine);
        }
        else if (Status == ListItem_EquipReInforceSlot.STATUS.NOTGOT)
        {
            // A material not yet owned offers its source path when the reinforce type is 0, and
            // crafting through Panel_EquipCombine for any other type.
            if (ReInforceData.GetInt("type") == 0)
            {
                mLabels["Content"].text = TEXT.LABEL("GotPath");
                SetCallBack(GetPath);
            }
            else
            {
                mLabels["Content"].text = TEXT.LABEL("CombineForm");
                SetCallBack(Combine);
            }
            mSprites["BtnConfirm"].gameObject.SetActive(true);
        }
        else if (Status == ListItem_EquipReInforceSlot.STATUS.GOT)
        {
            mLabels["Content"].text = TEXT.LABEL("OK");
            mSprites["BtnConfirm"].gameObject.SetActive(true);
            SetCallBack(Confirm);
        }
    }
    private void SetCallBack(ActionCallback callBack)
    {
        confirmCallBack = callBack;
    }
    private void Confirm()
    {
        SetVisible(false);
        return;
    }
    private void Combine()
    {
        // Opens the crafting panel at the root of its breadcrumb with this material as the item,
        // setting Depth and ItemID before the SetVisible call that shows it.
        Panel_EquipCombine panel = UI.GetPanel<Panel_EquipCombine>();
        panel.Depth = 1;
        panel.ItemID = MaterialData.ID;
        panel.SetVisible(true);
        return;
    }
    private void CheckCombine()
    {

        return;
    }
    private void Active()
    {
        // The equipped item's instance ID is looked up by EquipSlotID and sent together with
        // SlotID in the activation request.
        ulong id = PLAYER.equipSlots[EquipSlotID];
        NET.GAME_REQ.Request_ItemActive(id, SlotID);
        return;
    }
    private void GetPath()
    {
        Panel_GetMaterial getMaterialPanle = UI.GetPanel<Panel_GetMaterial>();
        // Wraps the player's entry for this material in a NeedMaterial and passes its Material to
        // Panel_GetMaterial, which then opens with its mask enabled.
        INeedMaterial needMaterial =  new NeedMaterial(1, PLAYER.GetMaterial(MaterialData.ID));
        getMaterialPanle.Init(needMaterial.Material);
        getMaterialPanle.SetVisible(true);
        getMaterialPanle.SetMaskEnable(true);
    }
}
