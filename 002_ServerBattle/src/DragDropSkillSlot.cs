/*
 * Lets the player drag an already equipped skill to another slot or out of the slot bar. It uses
 * the same approach as the inventory drag: the original spawns a copy, and the copy receives the
 * slot's skill info and handles the release. Releasing on an empty slot moves the skill, releasing
 * on a filled slot swaps the two skills, and releasing on a non-slot object unequips the skill.
 * Each of these paths sends requests through PLAYER, and the copy is destroyed at the end.
 */
using DataProperty;
using Util;
using UnityEngine;

public class DragDropSkillSlot : UIDragDropItem
{
	private ListItem_SkillInventorySlot mSkillIcon;
	private Share.SkillInfo mSkillInfo;
	private GameObject clone;

    /// <summary>
    /// 技能拖放 引导队列
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

	protected override void Start()
	{
		base.Start();
		mSkillIcon = gameObject.GetComponentInParent<ListItem_SkillInventorySlot>();
	}

	private void Update()
	{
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

		UICamera.currentTouch.pressed = clone;
		UICamera.currentTouch.dragged = clone;

		DragDropSkillSlot skilldragDrop = clone.GetComponent<DragDropSkillSlot>();
		skilldragDrop.Start();
		// The copy takes the skill info of the equip slot that the original item sits in.
		skilldragDrop.mSkillInfo = this.mSkillIcon.SkillInfo;
		skilldragDrop.OnDragDropStart();
	}

	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
	}

	/// <summary>
	/// This uses the same rule as the inventory drag. With no target the source ID is kept, two
	/// basic skills give their combo ID, and otherwise the source ID is used.
	/// </summary>
	int CalTargetSkillID(Share.SkillInfo src, Share.SkillInfo target)
	{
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

	protected override void OnDragDropRelease(GameObject surface)
	{
		if (surface != null)
		{
			ListItem_SkillInventorySlot dataInfo = surface.transform.parent.GetComponent<ListItem_SkillInventorySlot>();
			if (dataInfo)
			{
				if (dataInfo.SkillInfo == null)
				{
					// Normal mode sends separate clear and set requests, while the arena mode sends
					// the move as a single four-argument request.
					if (PLAYER.SkillInventoryMode == PLAYER.InventoryMode.Normal)
					{
						// mSkillInfo.Slot is 0-based and request slot IDs are 1-based. For
						// example, a skill in Slot 0 is cleared from slot ID 1 and then written
						// into the target slot.
						PLAYER.Request_SkillInventoryEquipSkill(mSkillInfo.Slot + 1, PLAYER.GetEmptySkillID());
						PLAYER.Request_SkillInventoryEquipSkill(dataInfo.EquippedSlotID, mSkillInfo.skillID);
					}
					else
					{
						PLAYER.Request_SkillInventoryEquipSkill(mSkillInfo.Slot + 1, PLAYER.GetEmptySkillID(), dataInfo.EquippedSlotID, mSkillInfo.skillID);
					}
					SOUND.PlaySound("Sound/system/pickup");
					// The wait indicator is raised after a move or swap request. The unequip path
					// below does not raise it.
					UI.Wait(true);
				}
				else
				{
					// Both IDs are captured before any request is sent. The dragged skill's ID
					// comes from its Info record, and the target's ID comes from skillID.
					int edSkillID = mSkillInfo.Info.ID;
					int equipedSkillID = dataInfo.SkillInfo.skillID;

					if (PLAYER.SkillInventoryMode == PLAYER.InventoryMode.Normal)
					{
						// Normal mode clears both slots first and then writes each skill into the
						// other's slot. For example, A in slot 1 and B in slot 3 become B in slot
						// 1 and A in slot 3.
						PLAYER.Request_SkillInventoryEquipSkill(mSkillInfo.Slot + 1, PLAYER.GetEmptySkillID());
						PLAYER.Request_SkillInventoryEquipSkill(dataInfo.EquippedSlotID, PLAYER.GetEmptySkillID());
						PLAYER.Request_SkillInventoryEquipSkill(mSkillInfo.Slot + 1, equipedSkillID);
						PLAYER.Request_SkillInventoryEquipSkill(dataInfo.EquippedSlotID, edSkillID);
					}
					else
					{
						PLAYER.Request_SkillInventoryEquipSkill(mSkillInfo.Slot + 1, equipedSkillID, dataInfo.EquippedSlotID, edSkillID);
					}

					SOUND.PlaySound("Sound/system/pickup");
					UI.Wait(true);
				}
			}
			else
			{
				// Dropping on an object that is not a slot unequips the dragged skill and fires
				// the shared guide callback.
				PLAYER.Request_SkillInventoryEquipSkill(mSkillInfo.Slot + 1, PLAYER.GetEmptySkillID());
				SOUND.PlaySound("Sound/system/pickup");
				
                if (GuideDoneList.Done != null)
                {
                    GuideDoneList.Done();
                }
            }
		}

		// Every path reaches this line, including a null surface, which leaves the equipped skills
		// unchanged.
		NGUITools.Destroy(this.gameObject);
	}
}
