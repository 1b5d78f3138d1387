/*
 * Evaluates one job-change requirement, at construction time, from three string fields: a type
 * code, a count sp1 and a threshold sp2. The constructor checks current player data, sets isPass
 * and builds detail from the "Condition" message for that type. Later changes to player data are
 * not reflected until a new instance is created.
 */
using DataProperty;

public class JobChangingCondition
{
    private int type;
    public int sp1;
    public int sp2;
    public string detail;
    public bool isPass;
    /// <summary>
    /// Needs at least three fields. An unlisted type leaves isPass false and detail null.
    /// </summary>
    public JobChangingCondition(string[] strAry){
        type = ZALVEROUtil.ToInt(strAry [0]);
        sp1 = ZALVEROUtil.ToInt(strAry [1]);
        sp2 = ZALVEROUtil.ToInt(strAry [2]);
        switch (type)
        {
        case 1:
            isPass = PLAYER.CurrentActor.Info.level >= sp2;
            detail = string.Format(TEXT.MESSAGE("Condition" + type), sp2);
            break;
        case 2:
                // Strictly greater: a task value equal to sp2 fails.
                isPass = PLAYER.CurrentActor.Task > sp2;
                Data d = DataListManager.inst.GetData ("Quest", sp2);
            detail = string.Format(TEXT.MESSAGE ("Condition" + type), d.GetString ("caption_title"));
                break;
        case 3:
            // Counts equipped cards, skipping null slots, plus cards in monsterCardDic at or above
            // quality sp2. Example: sp1 3, sp2 2, with two equipped and one stored card of quality
            // 2 or more, gives count 3 and passes.
            int count = 0;
            var eArry = MonsterCardControl.equipedList;
            foreach (var eMon in eArry)
            {
                if (eMon != null && eMon.MyQuality >= sp2)
                {
                    count++;
                }
            }

            foreach (var bMon in  MonsterCardControl.monsterCardDic.Values)
            {
                if (bMon.MyQuality >= sp2)
                {
                    count++;
                }
            }

            isPass = count >= sp1;
            detail = string.Format(TEXT.MESSAGE ("Condition" + type), getGrade(sp2), sp1);
            break;
        case 4:
            count = 0;
                var skills = PLAYER.GetBasickSkills();
                foreach (var item in skills)
                {
                    if (item.Value != null && item.Value.Level >= sp2)
                    {
                        count++;
                    }
                }
                isPass = count >= sp1;
                detail = string.Format(TEXT.MESSAGE ("Condition" + type), sp2, sp1);
                break;
            case 5:
                // Starts at -999 so that having no pets fails any normal sp2. The check compares
                // against sp2, the quality the text shows.
                int quality = -999;
                var pets = PLAYER.m_petInfo_list;
                foreach (var item in pets)
                {
                    if (quality < item.Quality)
                    {
                        quality = item.Quality;
                    }
                }
                isPass = quality >= sp2;
                detail = string.Format(TEXT.MESSAGE ("Condition" + type), sp2);
                break;
            case 6:
                count = 0;
                var carrrList = PLAYER.equipSlots;
                // Only the first six slots are checked, and a slot value of 0 is skipped as empty.
                for (int i = 0; i < 6; i++)
                {
                    if (PLAYER.equipSlots[i] != 0 && PLAYER.invenInvisible[carrrList[i]] != null)
                    {
                        var card = PLAYER.invenInvisible[carrrList[i]];
                        if (card.Quality >= sp2)
                        {
                            count++;
                        }
                    }
                }
                detail = string.Format(TEXT.MESSAGE ("Condition" + type), sp2, sp1);
                isPass = count >= sp1;
                break;
        }
    }

    /// <summary>
    /// 0 to 4 map to one-character grade labels. Any other value gives null, which string.Format
    /// prints as empty.
    /// </summary>
    private string getGrade(int num)
    {
        switch (num)
        {
            case 0:
                return "白";
            case 1:
                return "绿";
            case 2:
                return "蓝";
            case 3:
                return "紫";
            case 4:
                return "金";
        }
        return null;
    }
}
