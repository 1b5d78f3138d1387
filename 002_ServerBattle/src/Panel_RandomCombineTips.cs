/*
 * Result tip panel for combining. Init puts a fixed title and the given success and failure texts
 * into labels that OnAwake finds, so Init must run after OnAwake. Clicking the background mask
 * closes the panel.
 */
using UnityEngine;
using Share;
using static UI;

public class Panel_RandomCombineTips : IPanel
{
    private UILabel mTitle;
    private UILabel mSucceed;
    private UILabel mFail;

    public Panel_RandomCombineTips()
    {
        
    }

    public void Init(string succeed, string fail)
    {
        mTitle.text = TEXT.LABEL("CombineTotalTitle");
        mSucceed.text = succeed;
        mFail.text = fail;
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_RandomCombineTips>(this);
        mTitle = transform.FindChild("Label_Rule").GetComponent<UILabel>();
        mSucceed = transform.Find("Label_Succeed").GetComponent<UILabel>();
        mFail = transform.Find("Label_Fail").GetComponent<UILabel>();

        UIEventListener.Get(transform.FindChild("Sprite_Mask").gameObject).onClick = OnClickClose;
    }
    private void OnClickClose(GameObject go)
    {
        SetVisible(false, false, false);
    }
}
