/*
 * Shows the experience reward for a finished camp acquisition task. Init takes the server reward
 * message and picks the base experience from the four values using the message's GemId. It
 * highlights the chosen row with a checkmark, marks which of five bonus conditions applied, and
 * totals the bonus percentages from the CampConfig data. OnAwake must run before Init, because
 * Init reads the label dictionary and the grid that OnAwake looks up. Opening the panel fades it
 * in and plays two sounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_CampBuildRes : IPanel
{
    Dictionary<string, UILabel> mLabels = null;
    Dictionary<string, UISprite> mSprites = null;
    Transform grid1;
    /// <summary>
    /// NGUI inline colour tags: the highlight tag marks the chosen or applied row and the other
    /// marks the rest; every label text below closes its tag with "[-]".
    /// </summary>
    private string selColor = "[57a957]";
    private string grayColor = "[ffe7d1]";
    public void Init(Message.Server.Game.Protocol.ZC.PKS_ZC_ACQUISITION_TASK_REWARD msg)
    {
        int exp=0;
        float addexpper = 0;
        // Only GemId 1 to 4 picks a value; any other id leaves exp at 0, so the total shows "+0"
        // and no row gets the highlight colour.
        switch(msg.GemId)
        {
            case 1: exp=msg.Exp1;break;
            case 2: exp=msg.Exp2;break;
            case 3: exp=msg.Exp3;break;
            case 4: exp=msg.Exp4;break;
        }

        mLabels["1"].text=(msg.GemId==1?selColor:grayColor)+TEXT.MESSAGE("CampBuildRewardEXP1")+msg.Exp1+"[-]";
        mLabels["2"].text=(msg.GemId==2?selColor:grayColor)+TEXT.MESSAGE("CampBuildRewardEXP2")+msg.Exp2+"[-]";
        mLabels["3"].text=(msg.GemId==3?selColor:grayColor)+TEXT.MESSAGE("CampBuildRewardEXP3")+msg.Exp3+"[-]";
        mLabels["4"].text=(msg.GemId==4?selColor:grayColor)+TEXT.MESSAGE("CampBuildRewardEXP4")+msg.Exp4+"[-]";
        // Shows the "ok" checkmark only on the label whose key is GemId, so exactly one of rows 1
        // to 4 is ticked when GemId is 1 to 4.
        for(int i=0; i<grid1.childCount; i++)
        {
            Transform t=grid1.GetChild(i);
            if(i==msg.GemId-1)
            {
                mLabels[(i+1)+""].transform.Find("ok").GetComponent<UISprite>().enabled=true;
            }
            else
            {
                mLabels[((int)(i+1))+""].transform.Find("ok").GetComponent<UISprite>().enabled=false;
            }
        }

        // All five bonus rates come from CampConfig row 1 and are stored in hundredths of a
        // percent.
        DataProperty.Data campConfigData = DataProperty.DataListManager.inst.GetData("CampConfig", 1);
        // Integer division by 100 turns the stored rate into a whole percent for display, so a
        // stored 250 shows as "+2%".
        mLabels["5"].text =(msg.LowerCampAddExp?selColor:grayColor)+TEXT.MESSAGE("CampBuildRewardEXP5")+"[-][f7c85f]+"+campConfigData.GetInt("LowerCampAddExp")/100+"%[-]";
        mLabels["5"].transform.Find("ok").GetComponent<UISprite>().enabled = msg.LowerCampAddExp;

        mLabels["6"].text =(msg.TeamHasSameClanAddExp?selColor:grayColor)+TEXT.MESSAGE("CampBuildRewardEXP6")+"[-][f7c85f]+"+campConfigData.GetInt("TeamHasSameClanAddExp")/100+"%[-]";
        mLabels["6"].transform.Find("ok").GetComponent<UISprite>().enabled = msg.TeamHasSameClanAddExp;

        mLabels["7"].text =(msg.NoDeadAddExp?selColor:grayColor)+TEXT.MESSAGE("CampBuildRewardEXP7")+"[-][f7c85f]+"+campConfigData.GetInt("NoDeadAddExp")/100+"%[-]";
        mLabels["7"].transform.Find("ok").GetComponent<UISprite>().enabled = msg.NoDeadAddExp;

        mLabels["8"].text =(msg.TeamHasSameClanLowLevelAddExp?selColor:grayColor)+TEXT.MESSAGE("CampBuildRewardEXP8")+"[-][f7c85f]+"+campConfigData.GetInt("TeamHasSameClanLowLevelAddExp")/100+"%[-]";
        mLabels["8"].transform.Find("ok").GetComponent<UISprite>().enabled = msg.TeamHasSameClanLowLevelAddExp;

        mLabels["9"].text =(msg.ClanFightingWinnersAddExp?selColor:grayColor)+TEXT.MESSAGE("CampBuildRewardEXP9")+"[-][f7c85f]+"+campConfigData.GetInt("ClanFightingWinnersAddExp")/100+"%[-]";
        mLabels["9"].transform.Find("ok").GetComponent<UISprite>().enabled = msg.ClanFightingWinnersAddExp;

        // Sums the raw stored rates of only the bonuses the server flagged, still in hundredths of
        // a percent.
        if(msg.LowerCampAddExp)addexpper+=campConfigData.GetFloat("LowerCampAddExp");
        if(msg.TeamHasSameClanAddExp)addexpper+=campConfigData.GetFloat("TeamHasSameClanAddExp");
        if(msg.NoDeadAddExp)addexpper+=campConfigData.GetFloat("NoDeadAddExp");
        if(msg.TeamHasSameClanLowLevelAddExp)addexpper+=campConfigData.GetFloat("TeamHasSameClanLowLevelAddExp");
        if(msg.ClanFightingWinnersAddExp)addexpper+=campConfigData.GetFloat("ClanFightingWinnersAddExp");

        // Dividing by 10000 gives a fraction, and Clamp01 caps the total bonus at 100 percent, so
        // the base at most doubles; e.g. exp 100 and rates 2000 plus 3000 give 100 * 1.5 = "+150".
        mLabels["EXPAll"].text = "+"+(int)(exp*(1f+Mathf.Clamp01(addexpper/10000f)));
    }
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_CampBuildRes>(this);                               
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid1=transform.Find("grid1");
        //事件
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
    }

    protected override void OnOpen()
    {
        transform.GetComponent<UIPanel>().alpha = 0;

        TweenAlpha.Begin(this.gameObject, 0.2f, 1);
       
        this.StartCoroutine(SOUND.PlaySoundDelay("Sound/system/jjc_huanhu", 0.3f, false, null));
        SOUND.PlaySound("Sound/system/sys_levelup", false, null);
    }

    private void OnClickClose(GameObject go)
    {
        SetVisible(false);
    }
}
