/*
 * Shows a message in a label and hides the panel when its button sprite is clicked; Init only sets
 * the text, after OnAwake has found the label.
 */
using UnityEngine;

public class Panel_Word : IPanel
{

    private UILabel mText;
    private UISprite mBtn;

    protected override void OnAwake() 
    {
        mText = transform.FindChild("Label_Message").GetComponent<UILabel>();
        mBtn = transform.FindChild("Button/Sprite_Btn").GetComponent<UISprite>();
        UIEventListener.Get(mBtn.gameObject).onClick += OnBtnClick;
    }

    void OnBtnClick(GameObject go)
    {
        SetVisible(false, false, false);
    }

    public void Init(string message)
    {
        mText.text = message;
    }
}
