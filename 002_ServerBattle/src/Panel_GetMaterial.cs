using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where a material or a currency comes from: its icon, name and the count held, and up to
/// MaxWay buttons ("Way1"...) for the places that drop it; a button opens its place. With no
/// material the currency's row of the Currencies table is shown instead.
/// </summary>
public class Panel_GetMaterial : IPanel
{
    const int MaxWay = 4;

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    List<IAccess> mWays = new List<IAccess>();

    /// <summary>Runs when the window is closed by its own buttons.</summary>
    public new event System.Action OnClose;

    /// <summary>mode 1 shows the count held, mode 2 the currency amount.</summary>
    public void Init(IItems material, CurrenciesType type = CurrenciesType.GOLD, int mode = 1)
    {
        mWays.Clear();
        if (material != null)
        {
            UI.UpdateItemIconSprite(mSprites["Icon"], material.AtlasName, material.IconName);
            mLabels["Name"].text = material.CNName;
            mLabels["Count"].text = material.CurrentCount.ToString();
            if (material.DropPosition != null)
                mWays.AddRange(material.DropPosition);
        }
        else
        {
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Currencies", (int)type);
            if (data != null)
            {
                UI.UpdateItemIconSprite(mSprites["Icon"], data.GetString("atlas"), data.GetString("icon"));
                mLabels["Name"].text = data.GetString("describe");
            }
            mLabels["Count"].text = mode == 2 && PLAYER.Currrencise != null ? PLAYER.Currrencise[type].ToString() : string.Empty;
        }

        for (int i = 0; i < MaxWay; i++)
        {
            string key = "Way" + (i + 1);
            bool show = i < mWays.Count;
            mSprites[key].gameObject.SetActive(show);
            if (show)
                mLabels[key].text = mWays[i].CNName;
        }
    }

    /// <summary>Slides the window to pos over duration seconds, beside the panel that opened it.</summary>
    public void LayoutFadePos(float duration, Vector3 pos)
    {
        TweenPosition.Begin(gameObject, duration, pos);
    }

    void Close()
    {
        SetVisible(false);
        if (OnClose != null)
            OnClose();
    }

    public void SetMaskEnable(bool enable)
    {
        mSprites["Mask"].gameObject.SetActive(enable);
    }

    void OnWayClick(GameObject go)
    {
        int index = int.Parse(go.name.Substring(3)) - 1;
        if (index < 0 || index >= mWays.Count)
            return;
        if (!mWays[index].IsOpen)
        {
            UI.FloatingBox(TEXT.MESSAGE("FunctionNotOpen"));
            return;
        }
        Close();
        mWays[index].Go();
    }

    void OnCloseClick(GameObject go)
    {
        Close();
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_GetMaterial>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        for (int i = 0; i < MaxWay; i++)
        {
            UIEventListener.Get(mSprites["Way" + (i + 1)].gameObject).onClick = OnWayClick;
        }
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }
}
