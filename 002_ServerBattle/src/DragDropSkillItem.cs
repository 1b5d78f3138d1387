/*
 * Lets the player drag a skill out of the skill inventory onto an equip slot to equip it, replace
 * what a slot holds, or merge two basic skills into a combo skill. The drag starts on the original
 * list item, which spawns a copy of itself under the same parent and hands the active touch to
 * that copy. The copy carries the skill info and handles the hover preview and the release. On
 * release it sends equip requests through PLAYER, plays sounds, may fire the shared guide callback
 * and then destroys itself.
 */
using DataProperty;
using UnityEngine;
using Util;

public class DragDropSkillItem : UIDragDropItem
{
	private ListItem_SkillInventoryItem mSkillIcon;
	private Share.SkillInfo mSkillInfo;
	/// <summary>
	/// On the original item this holds the copy spawned for the current drag.
	/// </summary>
	private GameObject clone;

    /// <summary>
    /// 卡游戏卡  技能拖动 引导队列
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

	protected override void Start()
	{
		base.Start();
		mSkillIcon = gameObject.GetComponentInParent<ListItem_SkillInventoryItem>();
	}

	private void Update()
	{
		// Resets the copy's local z to -100 on every frame, whatever the drag code does to its
		// position.
		if (clone != null)
		{
			clone.transform.localPosition = new Vector3(clone.transform.localPosition.x, clone.transform.localPosition.y, -100);
		}
	}

	private void OnDragStart()
	{
		// Ignores the drag when the component is disabled or is already tracking a touch.
		if (!enabled || mTouchID != int.MinValue) return;

		clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
		clone.transform.localPosition = transform.localPosition + new Vector3(0, 0, -100);
		clone.transform.localRotation = transform.localRotation;
		clone.transform.localScale = Vector3.one;

		// Moves NGUI's current touch onto the copy, so later drag-move and release events go to
		// the copy and not to the original.
		UICamera.currentTouch.pressed = clone;
		UICamera.currentTouch.dragged = clone;

		DragDropSkillItem skilldragDrop = clone.GetComponent<DragDropSkillItem>();
		// Start is called by hand so the copy finds its parent list item before its skill info is
		// set and its drag begins.
		skilldragDrop.Start();
		skilldragDrop.mSkillInfo = this.mSkillIcon.SkillInfo;
		skilldragDrop.OnDragDropStart();
	}

	protected override void OnDragDropStart()
	{
		SOUND.PlaySound("Sound/system/button_pick_up");
		base.OnDragDropStart();
	}

	int CalTargetSkillID(Share.SkillInfo src, Share.SkillInfo target)
	{
		// The empty-skill ID is only a starting value, and every branch replaces it. With no
		// target, the source ID is returned. Two basic skills give their combo ID. If either skill
		// is already a combo, the source ID is returned and replaces the target.
		int targetESlotID = PLAYER.GetEmptySkillID();
		if (target == null)
		{
			return src.skillID;
		}
		if (!Share.SkillInfo.IsComboSkill(src.skillID) && !Share.SkillInfo.IsComboSkill(target.skillID))
		{
			targetESlotID = Share.SkillInfo.CalComboSkillID(src.skillID, target.skillID);
		}
		else
		{
			targetESlotID = src.skillID;
		}
		return targetESlotID;
	}

	void GetTargetSkillID(int targetESlotID, Share.SkillInfo srcInfo, out int targetSkillID)
	{
		Share.SkillInfo targetInfo = PLAYER.GetEquippedSkill(targetESlotID);
		targetSkillID = CalTargetSkillID(srcInfo, targetInfo);
	}

	protected override void OnDragDropMove(Vector3 delta)
	{

		// The hover preview runs only over some object, and only once skill combining is unlocked
		// for the current actor.
		if (UICamera.hoveredObject != null)
		{
			if (Verification.Verify((int)Constant.FunctionIDs.SKILL_COMBIN, PLAYER.CurrentActor))
			{

				ListItem_SkillInventorySlot dataInfo = UICamera.hoveredObject.transform.parent.GetComponent<ListItem_SkillInventorySlot>();
				if (dataInfo != null && dataInfo.SkillInfo != null)
				{
					if (!Share.SkillInfo.IsComboSkill(mSkillInfo.skillID) && !Share.SkillInfo.IsComboSkill(dataInfo.SkillInfo.skillID))
					{
						Vector3 v3 = dataInfo.transform.position;
						Vector3 v4 = new Vector3(v3.x, dataInfo.transform.position.y, dataInfo.transform.position.z);
						dataInfo.transform.localPosition += new Vector3(dataInfo.OffsetX, 0, 0);
						dataInfo.transform.position = v4;
					}
				}
				else
				{
					// Hovering anything that is not a filled slot hides the skill detail panel if
					// it is visible.
					Panel_SkillOP panel = UI.GetPanel<Panel_SkillOP>();
					if (panel.IsVisible())
					{
						panel.DisableDetailInfo();
					}
				}
			}
		}

		base.OnDragDropMove(delta);
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		// A null surface means the skill was released over nothing, so only the cleanup at the end
		// runs.
		if (surface != null)
		{
			ListItem_SkillInventorySlot dataInfo = surface.transform.parent.GetComponent<ListItem_SkillInventorySlot>();
			if (dataInfo != null && dataInfo.SkillInfo != null)
			{
				// Dropping onto a filled slot means combining, so the drop is refused while
				// combining is locked. This early return skips the detail-panel cleanup at the
				// end.
				if (!Verification.Verify((int)Constant.FunctionIDs.SKILL_COMBIN, PLAYER.CurrentActor))
				{
					NGUITools.Destroy(this.gameObject);
					UI.FloatingBox("Skill Combine is unlock", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
					return;
				}
			}

			if (Share.SkillInfo.IsComboSkill(mSkillInfo.skillID))
			{
				// A combo skill can't be equipped while one of its sub-skills is cooling down.
				bool isSubSkillOnCd = PLAYER.CheckSubSkillIsOnCD(mSkillInfo.skillID);
				if (isSubSkillOnCd)
				{
					NGUITools.Destroy(this.gameObject);
					UI.FloatingBox(TEXT.MESSAGE("Subskill_is_on_CD"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
					return;
				}
			}

			if (dataInfo)
			{
				if (dataInfo.SkillInfo == null)
				{
					// An empty slot takes the dragged skill directly. A combo skill also gets the
					// combo sound and the slot effect.
					PLAYER.Request_SkillInventoryEquipSkill(dataInfo.EquippedSlotID, mSkillInfo.skillID);

					if (Share.SkillInfo.IsComboSkill(mSkillInfo.skillID))
					{
						SOUND.PlaySound("Sound/system/skill_combo_equip");
						dataInfo.PlaySkillCombo();
					}
					else
					{
						SOUND.PlaySound("Sound/system/item_equip");
					}

                    if (GuideDoneList.Done != null)
                    {
                        GuideDoneList.Done();
                    }
				}
				else
				{
					// A target slot that is on cooldown refuses any change.
					if (!dataInfo.SkillInfo.IsOnCD)
					{
						// If either skill is already a combo, no merge happens. The slot is
						// cleared with the empty-skill ID, and then the dragged skill is written
						// in.
						if (Share.SkillInfo.IsComboSkill(dataInfo.SkillInfo.skillID) || Share.SkillInfo.IsComboSkill(mSkillInfo.skillID))
						{
							// 合并单技能
							PLAYER.Request_SkillInventoryEquipSkill(dataInfo.EquippedSlotID, PLAYER.GetEmptySkillID());
							PLAYER.Request_SkillInventoryEquipSkill(dataInfo.EquippedSlotID, mSkillInfo.skillID);

							if (Share.SkillInfo.IsComboSkill(mSkillInfo.skillID))
							{
								SOUND.PlaySound("Sound/system/skill_combo_equip");
								dataInfo.PlaySkillCombo();
							}
							else
							{
								SOUND.PlaySound("Sound/system/item_equip");
							}
						}
						else
						{
							// 合并双技能
							PLAYER.Request_SkillInventoryEquipSkill(dataInfo.EquippedSlotID, PLAYER.GetEmptySkillID());
							// Two basic skills: after the slot is cleared, it receives the combo
							// ID computed from the slot's current skill and the dragged one.
							PLAYER.Request_SkillInventoryEquipSkill(dataInfo.EquippedSlotID, Share.SkillInfo.CalComboSkillID(dataInfo.SkillInfo.skillID, mSkillInfo.skillID));

							SOUND.PlaySound("Sound/system/skill_combo_equip");

							dataInfo.PlaySkillCombo();

                            if (GuideDoneList.Done != null)
                            {
                                GuideDoneList.Done();
                            }
						}

						// EquippedSlotID is 1-based and ESkillSlots is 0-based, so slot 1 maps to
						// index 0. The cooldown flag of the slot that was just written is cleared.
						UI.GetPanel<Panel_SkillSlot>().ESkillSlots[dataInfo.EquippedSlotID - 1].IsOnCD = false;
					}
					else
					{
						UI.FloatingBox("can't equip when skill is on CD", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
					}
				}
			}
		}

		// The copy is removed here, while the original item stays in the list.
		NGUITools.Destroy(this.gameObject);
		UI.GetPanel<Panel_SkillOP>().DisableDetailInfo();
	}
}
