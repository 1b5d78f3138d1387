/*
 * Shows a message with a single button. OnAwake wires that button's click to hide the panel, and
 * Init sets the text once OnAwake has run.
 */
using UnityEngine;

public class Panel_MessageConfirm : IPanel
{
    UILabel mText;
    Transform mBtn;

    protected override void OnAwake()
    {
        mText = transform.FindChild("Label_Message").GetComponent<UILabel>();
        mBtn = transform.FindChild("Button_Yes");

        UIEventListener.Get(mBtn.gameObject).onClick = ConfirmClick;
    }

    public void ConfirmClick(GameObject go)
    {        
        SetVisible(false, false, false);
    }

    public void Init(string message)
    {
        mText.text = message;
    }
}
