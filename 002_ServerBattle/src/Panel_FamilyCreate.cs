/*
 * Runs the family creation form. OnAwake reads the creation cost from FamilyManager once and fills
 * the prompt labels. OnCreateClick checks in turn the player's money, a name length from 4 to 10
 * as measured by Calc.GetWordLen, a description of at most 25 characters, and the word filter on
 * both texts; the first failure shows a message and stops, and only input that passes all four is
 * sent to FamilyManager. Init and ResetName restore the inputs from their default text.
 */
using UnityEngine;
using static Protocol;
using System.Collections.Generic;

public class Panel_FamilyCreate:IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    FamilyManager mManager;
    UIInput mTitleInput;
    UIInput mWordInput;

    int mCreateCost;

    protected override void OnAwake()
    {
        mLabels=UI.GetUIElement<UILabel>(transform);
        mSprites=UI.GetUIElement<UISprite>(transform);
        mTitleInput=transform.Find("Title/Input").GetComponent<UIInput>();
        mWordInput=transform.Find("Word").GetComponent<UIInput>();
        UIEventListener.Get(mSprites["Create"].gameObject).onClick=OnCreateClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick=OnMaskClick;
        mManager=FamilyManager.Inst;

        // The cost is read once here, so a later change to it is not shown until the panel wakes
        // again.
        mCreateCost=mManager.GetCreateCost();
        mLabels["Coin"].text=mCreateCost.ToString();
        mLabels["Input"].text=TEXT.LABEL("FamilyCreateInput");
        // Turns the literal backslash-n sequences in the localized text into real line breaks.
        mLabels["WordInput"].text=TEXT.LABEL("FamilyCreateWordInput").Replace("\\n","\n");
        UI.AddPanel<Panel_FamilyCreate>(this);
    }

    void OnMaskClick(UnityEngine.GameObject obj)
    {
        SetVisible(false);
    }

    void OnCreateClick(UnityEngine.GameObject obj)
    {
        bool lack=UI.CheckMoneyEnough(mCreateCost, true);
        if(lack)
            return;
        string title=mTitleInput.value;
        // The name is measured with Calc.GetWordLen, while the description below uses the plain
        // character count.
        int len=Calc.GetWordLen(title);
        if(len<4||len>10)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyNameLenError"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        string word=mWordInput.value;
        if(word.Length>25)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyContentError"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        // As used here, a true result from CheckWord means a filtered word was found.
        if (ZooUtil.CheckWord(word) || ZooUtil.CheckWord(title))
        {
            UI.FloatingBox(TEXT.MESSAGE("BARRACK_CREATE_FAILED_BAD_WORD"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        mManager.SendCreateInfo(title,word);
    }


    public void Init()
    {
        // Each input's value is set to its default text only when that default differs from a
        // fixed placeholder string; otherwise the value is left unchanged.
        if (mTitleInput.defaultText != "2-5个汉字长度")
        {
            mTitleInput.value = mTitleInput.defaultText;
        }

        if (mWordInput.defaultText != "25个汉字长度\n创建家族后可随时修改，跳过填写则显示默认文字")
        {
            mWordInput.value = mWordInput.defaultText;
        }

    }

    public void ResetName()
    {
        mTitleInput.value = mTitleInput.defaultText;
    }
}
