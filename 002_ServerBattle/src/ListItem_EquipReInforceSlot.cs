/*
 * Shows one attribute slot of an equipment piece's reinforcement: the material it needs, the
 * attribute it grants, and whether the slot is owned, can be activated or can be crafted.
 * OnInvalidate runs after EquipID, SlotID and EquipSlotID are set. It loads the config rows,
 * derives Status from the player's reinforcement state and inventory, restyles the slot, and then
 * fills in its text and icon. A click copies the loaded rows and Status into the left
 * reinforcement panel and opens that panel's detail view. The current Status is also pushed to
 * that panel whenever this slot is the one the panel shows.
 */
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using Share;
using UnityEngine;

public class ListItem_EquipReInforceSlot : MonoBehaviour
{
	public int EquipID = -1;
	/// <summary>
	/// SlotID is 1-based: it is appended to config keys, and one is subtracted from it to index the
	/// Active and EffActive arrays.
	/// </summary>
	public int SlotID = -1;
	public int EquipSlotID = -1;
	private Dictionary<string, UILabel> mLabels;
	private Dictionary<string, UISprite> mSprites;
	public string Type;
	private Data mReInforceData;
	private Data mMaterialData;
	private Data mNatureData;
	/// <summary>
	/// UpdateStatus sets this value, and UpdateMode and the left panel read it.
	/// </summary>
	public STATUS Status;

	public enum STATUS
	{
		NOTGOT,
		ACTIVENOLEVEL,
		ACTIVE,
		REINFORCENOLEVEL,
		REINFORCE,
		GOT
	}

	const float AlphaVal = 0.5f;
	const float FullAlphaVal = 1f;

    /// <summary>
    /// 未开启 聊斋装备属性点 引导
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

	private void Awake()
	{
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

		UIEventListener.Get(mSprites["BG"].gameObject).onClick += OnClickItem;
	}

	public void OnInvalidate()
	{
		// The order is required: UpdateStatus needs the reinforce row from UpdateData, and
		// UpdateMode styles the slot by the Status that UpdateStatus just set.
		UpdateData();
		UpdateStatus();
		UpdateMode();
		UpdateSlotInfo();
	}

	private void OnClickItem(GameObject go)
	{
        #region −−−−−− 音效
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
	    #endregion

		// When the job-changing panel is open, the character panel is reset first and the detail
		// opens after 0.2 s. Otherwise the delay is zero.
		if (UI.GetPanel<Panel_JobChangingSystem>().gameObject.activeSelf)
		{
			UI.GetPanel<Panel_CharacterInfo>().ResetPanel_ForJob();
			StartCoroutine(showLeft(0.2f));
		}
		else
		{

			StartCoroutine(showLeft(0f));
		}


        //如果引导时打开面板
	    if (GuideDoneList.Done != null)
	    {
	        GuideDoneList.Done();
	    }
	}

	IEnumerator showLeft(float time)
	{
		yield return new WaitForSeconds(time);
		Panel_EquipReInforceLeft panel = UI.GetPanel<Panel_EquipReInforceLeft>();
		panel.MaterialData = mMaterialData;
		panel.NatureData = mNatureData;
		panel.ReInforceData = mReInforceData;
		panel.SlotID = SlotID;
		panel.EquipSlotID = EquipSlotID;
		panel.Status = Status;
		panel.InitDetail();
		panel.mDetail.gameObject.SetActive(true);
		panel.PlayAnim();
	}
	private void UpdateData()
	{
		mReInforceData = DataListManager.inst.GetData("CardReinforce", EquipID);
		// For SlotID 2 the row is read at the keys slot2 and attributeslot2, and later at
		// attrNumslot2 and slot2Level.
		int id = mReInforceData.GetInt("slot" + SlotID.ToString());
		mMaterialData = DataListManager.inst.GetData("Card", id);
		mNatureData = DataListManager.inst.GetData("NatureORM", mReInforceData.GetInt("attributeslot" + SlotID));
		Type = mNatureData.Name;
	}

	private void UpdateSlotInfo()
	{
		mLabels["Name"].text = mMaterialData.GetString("ItemName");
		UI.UpdateItemIconSprite(mSprites["Icon"], mMaterialData.GetString("AtlasName"), mMaterialData.GetString("icon"));
		mLabels["Des"].text = mNatureData.GetString("NameCN");
		mLabels["Val"].text = COLOR.Plus + mReInforceData.GetInt("attrNumslot" + SlotID).ToString();
	}

	private void UpdateStatus()
	{
		// The player's reinforcement state is looked up by the equipment in equip slot
		// EquipSlotID.
		PLAYER.EquipReInforceStatus ers = PLAYER.ReInforceInven[PLAYER.equipSlots[EquipSlotID]];
		if (ers.Active[SlotID - 1])
		{
			Status = STATUS.GOT;
		}
		else
		{
			int levelreq = mReInforceData.GetInt("slot" + SlotID + "Level");
			int slotid = mReInforceData.GetInt("slot" + SlotID);
			bool hasMaterial = false;
			bool meetLevel = false;
			bool canGetMaterial = false;
			int nt = 0;
			// The level and combinability checks sit inside the inventory loop. With an empty
			// inventory, meetLevel and canGetMaterial stay false and the slot reads NOTGOT.
			foreach (CardInfo card in PLAYER.inven.Values)
			{
				if (card.type_id == slotid && card.pileNum >= 1)
				{
					hasMaterial = true;
				}
				if (PLAYER.CurrentActorInfo.level >= levelreq)
				{
					meetLevel = true;
				}
				if (PLAYER.CheckItemCombin(out nt, slotid, 0, 1, 4))
				{
					canGetMaterial = true;
				}
			}
			// Holding the material ranks above being able to combine it. Each case is then split
			// by whether the actor reaches the slot's required level.
			if (hasMaterial)
			{
				if (meetLevel)
				{
					Status = STATUS.ACTIVE;
				}
				else
				{
					Status = STATUS.ACTIVENOLEVEL;
				}
			}
			else if (canGetMaterial)
			{
				if (meetLevel)
				{
					Status = STATUS.REINFORCE;
				}
				else
				{
					Status = STATUS.REINFORCENOLEVEL;
				}
			}
			else
			{
				Status = STATUS.NOTGOT;
			}
		}

		Panel_EquipReInforceLeft panel = UI.GetPanel<Panel_EquipReInforceLeft>();
		// Only SlotID is compared, so the left panel's status follows this slot whenever the slot
		// numbers match.
		if (SlotID == panel.SlotID)
		{
			panel.Status = Status;
		}
	}

	private void UpdateMode()
	{
		// Every refresh first resets the slot to the dimmed baseline, and each status then turns
		// on its own pieces.
		mSprites["Disable"].gameObject.SetActive(false);
		mSprites["Enable"].gameObject.SetActive(false);
		mSprites["Icon"].gameObject.SetActive(true);
		mSprites["Icon"].alpha = AlphaVal;
		mLabels["Val"].color = COLOR.NiggerBrown;

		if (Status == STATUS.NOTGOT)
		{
			mSprites["Disable"].gameObject.SetActive(true);
			mLabels["Status"].text = TEXT.LABEL("NotGot");
			mLabels["Status"].color = COLOR.BeigeColor;
		}
		else if (Status == STATUS.ACTIVENOLEVEL)
		{
			mSprites["Disable"].gameObject.SetActive(true);
			mLabels["Status"].text = TEXT.LABEL("CanActive");
			mLabels["Status"].color = COLOR.LightGreenColor;
		}
		else if (Status == STATUS.ACTIVE)
		{
			mSprites["Enable"].gameObject.SetActive(true);
			mLabels["Status"].text = TEXT.LABEL("CanActive");
			mLabels["Status"].color = COLOR.LightGreenColor;
		}
		else if (Status == STATUS.REINFORCENOLEVEL)
		{
			mSprites["Disable"].gameObject.SetActive(true);
			mLabels["Status"].text = TEXT.LABEL("CanReInforce");
			mLabels["Status"].color = COLOR.LightGreenColor;
		}
		else if (Status == STATUS.REINFORCE)
		{
			mSprites["Enable"].gameObject.SetActive(true);
			mLabels["Status"].text = TEXT.LABEL("CanReInforce");
			mLabels["Status"].color = COLOR.LightGreenColor;
		}
		else if (Status == STATUS.GOT)
		{
			PLAYER.EquipReInforceStatus ers = PLAYER.ReInforceInven[PLAYER.equipSlots[EquipSlotID]];
			// EffActive marks a pending activation effect. The effect plays once with sound and is
			// destroyed after 1 s, and the flag is cleared so later refreshes skip it.
			if (ers.EffActive[SlotID - 1])
			{
                SOUND.PlaySound(SOUND_PATH.EquipReinforce_JiHuo);
				GameObject effGo = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_zhuangbeifangru", transform, true);
				Object.Destroy(effGo, 1f);
				ers.EffActive[SlotID - 1] = false;
			}

			// Owned slots show the icon at full opacity and no status text.
			mSprites["Icon"].alpha = FullAlphaVal;
			mLabels["Status"].text = string.Empty;
			mLabels["Val"].color = COLOR.BottleGreenColor;
		}
	}

	public void PlayFireEFF()
	{
		// The effect object is destroyed after 0.6 s.
		GameObject effGo = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_huangbeijinjie", transform, true);
		Object.Destroy(effGo, .6f);
	}
}
