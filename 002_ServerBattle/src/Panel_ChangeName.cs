/*
 * Lets the player enter a new name or roll a random one, then sends it to the server. OnAwake
 * loads five comma-separated name pools and the rename cost from config. Confirm checks the length
 * before requesting the change. The dice button builds a name from three pools chosen by the
 * actor's sex and plays a short sprite animation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using static NET;
using DataProperty;

public class Panel_ChangeName : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private UIInput mNameInput;

    /// <summary>
    /// Pools come from String_UserName rows 0 to 4 in order. o_o_ is shared; g_ pools serve actors
    /// whose sex is not M, b_ pools serve M.
    /// </summary>
    private string[] o_o_Names = new string[] { };
    private string[] g_x_Names = new string[] { };
    private string[] g_m_Names = new string[] { };

    private string[] b_x_Names = new string[] { };
    private string[] b_m_Names = new string[] { };


    protected override void OnAwake()
    {
        // Needs at least five rows. Each row's chs column is one pool, and row order fixes which
        // array it fills.
        List<string> temp_Names = new List<string>();
        DataList dataList = DataListManager.inst.GetDataList("String_UserName");
        for (int i = 0; i < dataList.Count; i++)
        {
            Data tempData = dataList.GetByIndex(i);
            temp_Names.Add(tempData.GetString("chs"));
        }

        o_o_Names = temp_Names[0].Split(new char[] { ',' });
        g_x_Names = temp_Names[1].Split(new char[] { ',' });
        g_m_Names = temp_Names[2].Split(new char[] { ',' });

        b_x_Names = temp_Names[3].Split(new char[] { ',' });
        b_m_Names = temp_Names[4].Split(new char[] { ',' });

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mNameInput = transform.Find("Input").GetComponent<UIInput>();

        UIEventListener.Get(mSprites["close"].gameObject).onClick = OnCancelClick;
        UIEventListener.Get(mSprites["Confirm"].gameObject).onClick = OnConfirmClick;
        UIEventListener.Get(mSprites["ShaiZi"].gameObject).onClick = OnRandomClick;

        Data data = DataListManager.inst.GetData("ConstConfig", 1);
        mLabels["Cost"].text = data.GetInt("ChangeNameCost").ToString();

        UI.AddPanel<Panel_ChangeName>(this);
    }

    // 确认
    void OnConfirmClick(GameObject obj)
    {
        // Length comes from Calc.GetWordLen, not the string length. Over 16 or empty clears the
        // input and shows NameLenLimit instead of sending.
        int len = Calc.GetWordLen(mNameInput.value);
        if (len > 16 || mNameInput.value == string.Empty)
        {
            UI.FloatingBox(TEXT.MESSAGE("NameLenLimit"), 100);
            mNameInput.value = string.Empty;
            return;
        }
        NET.GAME_REQ.Request_ChangeName(mNameInput.value);
        UI.Wait();
    }

    //取消
    void OnCancelClick(GameObject obj)
    {
        mNameInput.value = string.Empty;
        SetVisible(false);
    }

    /// <summary>
    /// 随机取名
    /// </summary>
    /// <param name="go"></param>
    void OnRandomClick(GameObject go)
    {
        // Resets the dice sprite, then Do plays its frames while the name is filled in at once.
        go.GetComponent<UISprite>().spriteName = ("button_shaizi");
        StartCoroutine(Do());
        if (PLAYER.CurrentActorInfo.sex == "M")
        {
            // The m pool is passed first, so GetName's x_Names parameter receives b_m_Names. The
            // result is that pick, then the shared pick, then the b_x_Names pick.
            string Name = GetName(b_m_Names, b_x_Names, o_o_Names);
            mNameInput.value = Name;
        }
        else
        {
            string Name = GetName(g_m_Names, g_x_Names, o_o_Names);
            mNameInput.value = Name;
        }
    }

    /// <summary>
    /// Each array is split into equal slices of the range 0 to 1, and a random value picks the
    /// slice it lands in. Example: with 4 names and a value of 0.6, i = 2, since 0.5 ≤ 0.6 &lt;
    /// 0.75. An empty array skips its loop, and its part stays null, adding nothing. A value of
    /// exactly 1, which Random.value can return, matches no slice and likewise leaves that part
    /// empty.
    /// </summary>
    public string GetName(string[] x_Names, string[] m_Names, string[] o_Names)
    {
        string m_Name = null;
        string x_Name = null;
        string o_Name = null;

        // For an empty array this float division yields infinity, but the Length checks below keep
        // it unused.
        float m_Len = 1 / (float)m_Names.Length;
        float x_Len = 1 / (float)x_Names.Length;
        float o_Len = 1 / (float)o_Names.Length;

        // Three independent draws, so each part is chosen separately.
        float game_num = UnityEngine.Random.value;
        float m_num = UnityEngine.Random.value;
        float o_num = UnityEngine.Random.value;

        if (m_Names.Length != 0)
        {
            for (int i = 0; i < m_Names.Length; i++)
            {
                if (m_num >= i * m_Len && m_num < (i + 1) * m_Len)
                {
                    m_Name = m_Names[i];
                    break;
                }
            }
        }

        if (x_Names.Length != 0)
        {
            for (int i = 0; i < x_Names.Length; i++)
            {
                if (game_num >= i * x_Len && game_num < (i + 1) * x_Len)
                {
                    x_Name = x_Names[i];
                    break;
                }
            }
        }

        if (o_Names.Length != 0)
        {
            for (int i = 0; i < o_Names.Length; i++)
            {
                if (o_num >= i * o_Len && o_num < (i + 1) * o_Len)
                {
                    o_Name = o_Names[i];
                    break;
                }
            }
        }

        // Order is x_Names pick, then o_Names pick, then m_Names pick.
        return (x_Name + o_Name + m_Name);
    }

    /// <summary>
    /// Steps the dice sprite through two blurred frames and back, 0.05 s apart.
    /// </summary>
    IEnumerator Do()
    {
        yield return new WaitForSeconds(0.05f);
        mSprites["ShaiZi"].spriteName = ("button_shaizi_indistinct2");
        yield return new WaitForSeconds(0.05f);
        mSprites["ShaiZi"].spriteName = ("button_shaizi_indistinct3");
        yield return new WaitForSeconds(0.05f);
        mSprites["ShaiZi"].spriteName = ("button_shaizi");
    }
}
