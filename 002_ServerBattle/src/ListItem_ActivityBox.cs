/*
 * Shows one activity reward box. OnInvalidate stores the box and turns the highlight on only in
 * the Active state. A click opens Panel_BoxPreview with that box, two depths above the
 * Panel_Activity found once in Awake.
 */
using UnityEngine;

public class ListItem_ActivityBox : MonoBehaviour
{
    Panel_Activity parentPanel;
    UISprite highlight, ok;

    IActivityBox myInfo;

    public void OnInvalidate(IActivityBox info)
    {
        myInfo = info;
        if (info.MyState == ActivityBoxState.Active)
        {
            highlight.enabled = true;
        }
        else if (info.MyState == ActivityBoxState.Finish)
        {
            highlight.enabled = false;
        }
        else
        {
            highlight.enabled = false;
        }
    }

    void Awake()
    {
        highlight = transform.Find("highlight").GetComponent<UISprite>();
        UIEventListener.Get(gameObject).onClick = ShowBoxReward;
        parentPanel = NGUITools.FindInParents<Panel_Activity>(gameObject);
    }

    void ShowBoxReward(GameObject go)
    {
        Panel_BoxPreview panel = UI.GetPanel<Panel_BoxPreview>();
        panel.myInfo = myInfo;
        panel.SetVisible(true);
        panel.SetDepth(parentPanel.Depth + 2);
    }
}
