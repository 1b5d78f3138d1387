/*
 * Shows one system chat entry. Awake finds the BG, Text, TimeStamp and Title children by name.
 * Init replaces three placeholder tokens with localized labels and fills the text, the title and
 * an HH:mm time. It then sizes the background to the label's width and to its height plus 20.
 */
using UnityEngine;

public class ChatSystemMsg : MonoBehaviour 
{
    private UISprite mBG;
    private UILabel mLabel;
    private UILabel mTimestamp;
    private UILabel mTitle;

    void Awake()
    {
        mBG = transform.FindChild("BG").GetComponent<UISprite>();
        mLabel = transform.FindChild("Text").GetComponent<UILabel>();
        mTimestamp = transform.FindChild("TimeStamp").GetComponent<UILabel>();
        mTitle = transform.FindChild("Title").GetComponent<UILabel>();
    }

    public void Init(string title, string str, System.DateTime time)
    {
        string tResult = str;
        string tValue = "%M00";
        string tValue2 = "%M01";
        string tValue3 = "%M02";
        // Unlike ChatCallMsg.GetSystemText, no "的" is appended, and the first token is replaced
        // through TEXT.LABEL instead of being removed.
        if (tResult.Contains(tValue))
        {
            tResult = tResult.Replace(tValue, TEXT.LABEL(string.Empty));
        }
        if (tResult.Contains(tValue2))
        {
            tResult = tResult.Replace(tValue2, TEXT.LABEL("ZYLM"));
        }
        if (tResult.Contains(tValue3))
        {
            tResult = tResult.Replace(tValue3, TEXT.LABEL("HJWD"));
        }
        mLabel.text = tResult;
        mTimestamp.text = time.ToString("HH:mm");
        mTitle.text = title;
        mBG.width = mLabel.width;
        mBG.height = mLabel.height + 20;

    }
    
}
