/*
 * Reveals three reward cards, each showing a number and a reward count. ShowCard1 and ShowCard2
 * delay their reveal through Invoke by 1 s and 2 s, while ShowCard3 reveals at once. RotateCardN
 * instead turns its card edge-on and reveals it when the tween finishes. A reveal hides the card
 * texture and shows its background and texts; a positive count also adds a highlight and a shine
 * effect. Closing is allowed only after card 1's count has appeared, and OnClose puts every card
 * back face-down.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_WeddingReward : IPanel
{

    /// <summary>
    /// Filled from GetComponentsInChildren&lt;UITexture&gt;, so indices 0 to 2 follow hierarchy
    /// order; reordering the children changes which card is which.
    /// </summary>
    UITexture[] cardList;
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    float rotate_duration = 0.1f;
    float rotate_delay = 0.05f;

    string num1, num2, num3;
    int cnt1, cnt2, cnt3;

    /// <summary>
    /// Set only by ShowCount1, once card 1's count has appeared, and cleared in OnClose.
    /// </summary>
    public bool canClose = false;

    public Panel_WeddingReward()
    {


    }

    public void ShowCard1(string num1, int cnt1)
    {
        this.num1 = num1;
        this.cnt1 = cnt1;
		mLabels ["Text"].text = string.Empty;
        // Invoke calls by method name, so renaming Card1Eff breaks this call with no compile
        // error.
        Invoke("Card1Eff", 1);
        // The prompt text is hidden here, and OnOpen sets its alpha back to 1.
        mLabels["Text"].alpha = 0;
    }

    void Card1Eff()
    {
        cardList[0].transform.Find("eff_fanpai_02").gameObject.SetActive(true);
        ShowCard1();
    }

    public void ShowCard2(string num2, int cnt2)
    {
        this.num2 = num2;
        this.cnt2 = cnt2;
		mLabels ["Text"].text = string.Empty;
        Invoke("Card2Eff", 2);
    }

    void Card2Eff()
    {
		cardList[1].transform.Find("eff_fanpai_03").gameObject.SetActive(true);
        ShowCard2();
    }

    public void ShowCard3(string num3, int cnt3)
    {
        this.num3 = num3;
        this.cnt3 = cnt3;
		mLabels ["Text"].text = string.Empty;
		cardList[2].transform.Find("eff_fanpai_01").gameObject.SetActive(true);
        ShowCard3();
    }

    /// <summary>
    /// Joins the numbers with "、", so [3, 7, 12] gives "3、7、12"; a null or empty list gives an
    /// empty string.
    /// </summary>
    string GetParam(List<int> list)
    {
        if (null == list)
        {
            return string.Empty;
        }

        string result = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {

            result += list[i] + (i < list.Count - 1 ? "、" : string.Empty);
        }



        return result;
    }

    //翻牌
    public void RotateCard1()
    {
        // Turning to 90° on Y leaves the card edge-on, and ShowCard1 swaps its face at that point.
        TweenRotation rot = TweenRotation.Begin(cardList[0].gameObject, rotate_duration, Quaternion.Euler(0, 90, 0));
        rot.onFinished = new List<EventDelegate>() { new EventDelegate(ShowCard1) };

    }

    void ShowCard1()
    {
        cardList[0].GetComponent<UITexture>().enabled = false;
        mSprites["Bg1"].alpha = 1;
        if (cnt1 > 0)
        {
            mSprites["Highlight1"].alpha = 1;
        }
        mLabels["Num1"].text = num1.ToString();
        mLabels["Count1"].text = string.Format(TEXT.LABEL("RewardSecondCnt"), cnt1);
        // The count sprite appears one rotate_duration (0.1 s) after the face.
        Invoke("ShowCount1", rotate_duration);
    }

    void ShowCount1()
    {
        mSprites["Count1"].alpha = 1;
        canClose = true;
        if (cnt1 > 0)
        {
            mSprites["Count1"].transform.Find("Eff_ui_saoguang").gameObject.SetActive(true);
        }

    }

    public void RotateCard2()
    {
        TweenRotation rot = TweenRotation.Begin(cardList[1].gameObject, rotate_duration, Quaternion.Euler(0, 90, 0));
        rot.onFinished = new List<EventDelegate>() { new EventDelegate(ShowCard2) };
    }

    void ShowCard2()
    {
        cardList[1].GetComponent<UITexture>().enabled = false;
        mSprites["Bg2"].alpha = 1;
        if (cnt2 > 0)
        {
            mSprites["Highlight2"].alpha = 1;
        }
        mLabels["Num2"].text = num2.ToString();
        mLabels["Count2"].text = string.Format(TEXT.LABEL("RewardFirstCnt"), cnt2);
        Invoke("ShowCount2", rotate_duration);
    }

    void ShowCount2()
    {
        mSprites["Count2"].alpha = 1;
        if (cnt2 > 0)
        {
            mSprites["Count2"].transform.Find("Eff_ui_saoguang").gameObject.SetActive(true);
        }

    }
    public void RotateCard3()
    {
        TweenRotation rot = TweenRotation.Begin(cardList[2].gameObject, rotate_duration, Quaternion.Euler(0, 90, 0));
        rot.onFinished = new List<EventDelegate>() { new EventDelegate(ShowCard3) };
    }

    void ShowCard3()
    {
        cardList[2].GetComponent<UITexture>().enabled = false;
        mSprites["Bg3"].alpha = 1;
        if (cnt3 > 0)
        {
            mSprites["Highlight3"].alpha = 1;
        }
        mLabels["Num3"].text = num3.ToString();
        mLabels["Count3"].text = string.Format(TEXT.LABEL("RewardThirdCnt"), cnt3);
        Invoke("ShowCount3", rotate_duration);
    }

    void ShowCount3()
    {
        mSprites["Count3"].alpha = 1;
        if (cnt3 > 0)
        {
            mSprites["Count3"].transform.Find("Eff_ui_saoguang").gameObject.SetActive(true);
        }

    }

    //翻牌END

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_WeddingReward>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        cardList = transform.GetComponentsInChildren<UITexture>();
        mLabels["Text"].alpha = 1;
    }

    /// <summary>
    /// Until canClose is set, the player gets the WeddingRewardClose message and the panel stays
    /// open.
    /// </summary>
    void OnCloseClick(GameObject go)
    {
        if (canClose)
        {
            SetVisible(false, false, false);
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("WeddingRewardClose"));
        }
    }

    public void UpdateMyNums()
    {
        string str = string.Format(TEXT.LABEL("WeddingRewardTitle"), GetParam(WeddingManager.inst.myNums));
        mLabels["Title"].text = str;
    }

    protected override void OnOpen()
    {
        // Slot 1 gets the RewardSecond keys and slot 2 the RewardFirst keys, matching the count
        // formats in ShowCard1 and ShowCard2.
        mLabels["Title1"].text = TEXT.LABEL("RewardSecond");
        mLabels["Text1"].text = TEXT.LABEL("WeddingTwoNum");
        mLabels["Title2"].text = TEXT.LABEL("RewardFirst");
        mLabels["Text2"].text = TEXT.LABEL("WeddingAllNum");
        mLabels["Title3"].text = TEXT.LABEL("RewardThird");
        mLabels["Text3"].text = TEXT.LABEL("WeddingEndNum");
        mLabels["Text"].text = TEXT.LABEL("WeddingPrompt");

        mLabels["Text"].alpha = 1;

        UpdateMyNums();
    }

    /// <summary>
    /// Undoes every reveal so the next open starts with textures enabled, backgrounds and counts
    /// transparent, and all effects off.
    /// </summary>
    protected override void OnClose()
    {
        mSprites["Bg1"].alpha = mSprites["Count1"].alpha = 0;
        mSprites["Bg2"].alpha = mSprites["Count2"].alpha = 0;
        mSprites["Bg3"].alpha = mSprites["Count3"].alpha = 0;

        cardList[0].GetComponent<UITexture>().enabled = true;
        cardList[1].GetComponent<UITexture>().enabled = true;
        cardList[2].GetComponent<UITexture>().enabled = true;
        canClose = false;

        cardList[0].transform.Find("eff_fanpai_02").gameObject.SetActive(false);
        cardList[1].transform.Find("eff_fanpai_03").gameObject.SetActive(false);
		cardList[2].transform.Find("eff_fanpai_01").gameObject.SetActive(false);

        mSprites["Count1"].transform.Find("Eff_ui_saoguang").gameObject.SetActive(false);
        mSprites["Count2"].transform.Find("Eff_ui_saoguang").gameObject.SetActive(false);
        mSprites["Count3"].transform.Find("Eff_ui_saoguang").gameObject.SetActive(false);



    }
}
