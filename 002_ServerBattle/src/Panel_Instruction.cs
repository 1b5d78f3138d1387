/*
 * Shows a closable popup with a title and scrollable detail text. Init fills both labels and
 * resets the scroll position each time, and clicking the mask hides the panel.
 */
using UnityEngine;

public class Panel_Instruction : IPanel
{
    UILabel mTitle;
    UILabel mDetail;
	
    /// <summary>
    /// Relies on OnAwake having already found both labels.
    /// </summary>
    public void Init(string title, string detail)
    {
        mTitle.text = title;
        mDetail.text = detail;

        Transform scrollView = this.transform.FindChild("Scroll View");

        //스프링 패널 제거.
        Object.DestroyImmediate(scrollView.GetComponent<SpringPanel>());

        // Any SpringPanel is removed just before, so no running scroll animation overrides these
        // values. clipOffset x 5.3 and localPosition x -5.3 offset each other, which puts the text
        // back at one fixed starting scroll position.
        scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(5.3f, 0f);
        scrollView.localPosition = new Vector3(-5.3f, 0f, 0f);
    }
	
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Instruction>(this);

        mTitle = this.transform.FindChild("Label_RuleTitle").GetComponent<UILabel>();
        mDetail = this.transform.Find("Scroll View/Label_Detail").GetComponent<UILabel>();

        // The whole mask sprite acts as the close button.
        UIEventListener.Get(this.transform.FindChild("Sprite_RuleMask").gameObject).onClick = OnClickClose;
    }

    void OnClickClose(GameObject go)
    {
        SetVisible(false);
    }
    
}
