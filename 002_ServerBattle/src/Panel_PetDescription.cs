using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Help text dialog with a title and a body, hosted by a panel; Init must run before Open, and a
/// click on the mask or the close button hides it again.
/// </summary>
public class Panel_PetDescription : MonoBehaviour
{
    private IPanel parentPanel;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    public void Open(string title, string content)
    {
        gameObject.SetActive(true);
        mLabels["Title"].text = title;
        mLabels["Content"].text = content;
    }

    public void Init(IPanel parentPanel)
    {
        this.parentPanel = parentPanel;
        gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        gameObject.SetActive(false);

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseBtnClick;
    }

    private void OnCloseBtnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
