/*
 * Shows a fixed title and description from localized text and hides itself when the mask is
 * clicked.
 */
using Util;
using UnityEngine;
using static NET;

public class Panel_CombineTips : IPanel
{
    UILabel mTitle;
    UILabel mDetail;
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_CombineTips>(this);
        mTitle = transform.FindChild("Label_Rule").GetComponent<UILabel>();
        mDetail = transform.Find("Label_Des").GetComponent<UILabel>();
        UIEventListener.Get(transform.FindChild("Sprite_Mask").gameObject).onClick = OnClickClose;
    }

    /// <summary>
    /// Run only after OnAwake, since the two labels are found there.
    /// </summary>
    public void Init()
    {
        mTitle.text = TEXT.LABEL("CombineTipsTitle");
        mDetail.text = TEXT.LABEL("CombineTipsDes");
    }

    void OnClickClose(GameObject go)
    {
        SetVisible(false, false, false);
    }
}
