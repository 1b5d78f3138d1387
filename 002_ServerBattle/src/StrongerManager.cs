/*
 * Builds a lookup of guide pages from the Stronger table. Each StrongerCondition row goes under
 * the page named by its Parent column, keyed by its OpIndex, and each StrongerGoTo row is appended
 * to that page's list; rows whose Parent names no page are dropped. Inst creates and fills the
 * single instance on first use. UpdateAllCondition passes the level to every condition, then
 * measures the equip, skill and pet pages again, handing each condition a list of one integer per
 * equipped card, unlocked basic skill or battle pet.
 */
using System.Collections.Generic;
using DataProperty;
using Share;

/// <summary>
/// The "stronger" guide: its pages (Stronger table) by name, with their conditions
/// (StrongerCondition rows, by the Parent column) and their ways (StrongerGoTo rows). The
/// equipment, skill and pet conditions are measured on the character's equipped items, basic
/// skills and battle pets.
/// </summary>
public class StrongerManager
{
    private static StrongerManager mInst = null;

    public static StrongerManager Inst
    {
        get
        {
            if (mInst == null)
            {
                mInst = new StrongerManager();
                // Init runs after mInst is set, so if the Stronger table is absent at that moment,
                // Dic stays empty and Inst never fills it again.
                mInst.Init();
            }
            return mInst;
        }
    }

    public Dictionary<string, StrongerInfo> Dic = new Dictionary<string, StrongerInfo>();

    public void Init()
    {
        Dic.Clear();
        DataList pages = DataListManager.inst.GetDataList("Stronger");
        if (pages == null)
            return;
        foreach (KeyValuePair<uint, Data> page in pages)
        {
            // A later page row with the same name replaces the earlier one, and conditions and
            // ways attach to whichever page holds the name.
            Dic[page.Value.Name] = new StrongerInfo(page.Value);
        }

        DataList conditions = DataListManager.inst.GetDataList("StrongerCondition");
        if (conditions != null)
        {
            foreach (KeyValuePair<uint, Data> row in conditions)
            {
                StrongerInfo parent;
                if (Dic.TryGetValue(row.Value.GetString("Parent"), out parent))
                {
                    StrongerItemInfo item = new StrongerItemInfo(row.Value, parent);
                    // Two condition rows on one page with the same OpIndex leave only the later
                    // one.
                    parent.Items[item.OpIndex] = item;
                }
            }
        }

        DataList goTos = DataListManager.inst.GetDataList("StrongerGoTo");
        if (goTos != null)
        {
            foreach (KeyValuePair<uint, Data> row in goTos)
            {
                StrongerInfo parent;
                if (Dic.TryGetValue(row.Value.GetString("Parent"), out parent))
                    parent.GotoList.Add(new StrongerGoTo(row.Value));
            }
        }
    }

    /// <summary>The character reached a level: every threshold follows it and all is measured again.</summary>
    public void UpdateAllCondition(int level)
    {
        foreach (StrongerInfo page in Dic.Values)
        {
            foreach (StrongerItemInfo item in page.Items.Values)
            {
                item.UpdateCondition(level);
            }
        }
        UpdateEquipInfo();
        UpdateSkillInfo();
        UpdatePetInfo();
    }

    /// <summary>
    /// Yields nothing for a page name missing from Dic, so the update method for that page does no
    /// work.
    /// </summary>
    IEnumerable<StrongerItemInfo> Items(string page)
    {
        StrongerInfo info;
        if (Dic.TryGetValue(page, out info))
        {
            foreach (StrongerItemInfo item in info.Items.Values)
                yield return item;
        }
    }

    public void UpdateEquipInfo()
    {
        foreach (StrongerItemInfo item in Items("equip"))
        {
            List<int> values = new List<int>();
            // Walks slots from Weapon up to but not including Max; empty slots add nothing, so the
            // list can be shorter than the slot count.
            for (int slot = (int)EquipSlot.Weapon; slot < (int)EquipSlot.Max; slot++)
            {
                CardInfo card = PLAYER.GetEquippedCard(slot);
                if (card == null)
                    continue;
                // An item name other than these four adds no value, so that condition receives an
                // empty list.
                if (item.Name == "EquipRefine")
                    values.Add(card.RefineLevel);
                else if (item.Name == "EquipStar")
                    values.Add(card.Star);
                else if (item.Name == "EquipJewel")
                    values.Add(card.jewelList.FindAll(j => j != null).Count);
                else if (item.Name == "EquipBaptize")
                    values.Add(card.baptizeList.Count);
            }
            item.Update(values);
        }
    }

    public void UpdateSkillInfo()
    {
        foreach (StrongerItemInfo item in Items("skill"))
        {
            List<int> values = new List<int>();
            // Every skill condition gets the same list of unlocked skill levels, whatever its
            // Name.
            foreach (SkillInfo skill in PLAYER.GetBasickSkills().Values)
            {
                if (!skill.IsLocked)
                    values.Add(skill.Level);
            }
            item.Update(values);
        }
    }

    public void UpdatePetInfo()
    {
        foreach (StrongerItemInfo item in Items("pet"))
        {
            List<int> values = new List<int>();
            foreach (PetInfoNew pet in PLAYER.EquipPetList)
            {
                if (item.Name == "PetLevel")
                    values.Add(pet.Level);
                else if (item.Name == "PetStar")
                    values.Add(pet.Stars);
                else if (item.Name == "PetRefine")
                    values.Add(pet.Quality);
            }
            item.Update(values);
        }
    }
}
