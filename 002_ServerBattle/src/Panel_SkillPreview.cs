/*
 * Fills a fixed set of child list items with a job's basic skills for preview. Init reads
 * MaxSkillCnt and the BasicSkill1..n IDs from the job data and builds a SkillInfo per slot
 * according to the mode. It skips medicine, puts ultimates first, and shows one child per skill
 * while hiding the rest. It then restores the scroll position recorded in OnAwake. OnAwake must
 * run before Init, because it collects the items and records the values to restore.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_SkillPreview : IPanel
{
    /// <summary>
    /// Unlock and Lock show every skill at max level in one fixed state. Cur uses the player's own
    /// slots and decides the state per skill by open level.
    /// </summary>
    public enum Mode
    {
        Unlock,
        Cur,
        Lock,
    }

    private DataProperty.Data mJob = null;
    private List<Share.SkillInfo> mSkillList = new List<Share.SkillInfo>();
    private List<ListItem_SkillItem> mSkillItems = new List<ListItem_SkillItem>();
    private bool mHasUltimate = false;

    /// <summary>
    /// Captured in OnAwake and restored at the end of each Init, so every preview starts scrolled
    /// to the initial spot.
    /// </summary>
    private Vector3 mRecoverLocal;
    private Vector2 mRecoverOffset;

    public void Init(DataProperty.Data data, Mode mode)
    {
        mJob = data;

        int maxSkillCnt = mJob.GetInt("MaxSkillCnt");

        mSkillList.Clear();

        for (int i = 0; i < maxSkillCnt; ++i)
        {
            int skillID = mJob.GetInt("BasicSkill" + (i + 1));

            Share.SkillInfo info = null;

            if (mode == Mode.Cur)
            {
                info = PLAYER.GetBasicSkillInfoBySlot(i);

                // Skills not yet open at the current level are rebuilt from the job's skill ID and
                // the slot's MaxLevel.
                if (info.OpenLevel > PLAYER.CurrentActorInfo.level)
                    info = new Share.SkillInfo(skillID, info.MaxLevel, 0, i);
            }
            else
            {
                info = new Share.SkillInfo(skillID, 1, 0, i);
                // Outside Cur mode, every skill is shown at its maximum level.
                info.Level = info.MaxLevel;
            }

            // 只显示技能
            if (info.IsMedicine)
                continue;

            if (info.IsUltimate)
            {
                mHasUltimate = true;
                // Inserting at index 0 puts ultimates first. If there are several, the last one
                // found ends up first.
                mSkillList.Insert(0, info);
            }
            else
                mSkillList.Add(info);
        }

        // Assumes mSkillItems matches the children in count and order, as built in OnAwake.
        for (int i = 0; i < transform.childCount; ++i)
        {
            if (i < mSkillList.Count)
            {
                ListItem_SkillItem.Mode mdoe = GetMode(mode, mSkillList[i]);
                mSkillItems[i].gameObject.SetActive(true);
                mSkillItems[i].Init(mdoe, mSkillList[i]);
            }
            else
                mSkillItems[i].gameObject.SetActive(false);
        }

        // Removing any SpringPanel stops a running spring from moving the list after it is reset.
        DestroyImmediate(transform.GetComponent<SpringPanel>());
        transform.localPosition = mRecoverLocal;
        GetUIPanel().clipOffset = mRecoverOffset;
    }

    private ListItem_SkillItem.Mode GetMode(Mode mode, Share.SkillInfo info)
    {
        ListItem_SkillItem.Mode ret = ListItem_SkillItem.Mode.CurUnlock;

        if (mode == Mode.Unlock)
            ret = ListItem_SkillItem.Mode.Unlock;
        else if (mode == Mode.Lock)
            ret = ListItem_SkillItem.Mode.Lock;
        else
        {
            // Example: at player level 10, a skill with open level 12 gets CurLock.
            if (PLAYER.CurrentActorInfo.level < info.OpenLevel)
                ret = ListItem_SkillItem.Mode.CurLock;
            else
                ret = ListItem_SkillItem.Mode.CurUnlock;
        }

        return ret;
    }

    override protected void OnAwake()
    {
        UI.AddPanel<Panel_SkillPreview>(this);

        for (int i = 0; i < transform.childCount; ++i)
        {
            ListItem_SkillItem item = transform.GetChild(i).GetComponent<ListItem_SkillItem>();
            mSkillItems.Add(item);
        }

        SetShowPosition(new Vector2(0.0f, 0.0f));

        mRecoverLocal = transform.localPosition;
        mRecoverOffset = GetUIPanel().clipOffset;
    }
}
