/*
 * Shows a text message that closes when its mask is clicked; Init only sets the text and does not
 * make the panel visible.
 */
using DataProperty;
using UnityEngine;


public class Panel_Message : IPanel
{
    private UILabel mText;
    private UISprite mMask;

    protected override void OnAwake()
    {
        mText = transform.FindChild("Label_Message").GetComponent<UILabel>();
        mMask = transform.FindChild("Sprite_Mask").GetComponent<UISprite>();

        // Uses += so MaskClick is added to any handler already on the listener.
        UIEventListener.Get(mMask.gameObject).onClick += MaskClick;
    }

    void MaskClick(GameObject go)
    {
        SetVisible(false,false,false);
    }

    public void Init( string message)
    {
        mText.text = message;
    }
}
