/*
 * Shows a waiting message whose button hides the panel, reconnects and switches to the Login
 * scene.
 */
using UnityEngine;

public class Panel_MessageWait : IPanel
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

        NET.Reconnect();
        Singleton<GameManager>.inst.ChangeScene("Login");
    }

    public void Init(int count)
    {
        // Each count is five seconds. A count of 3 gives 15 in seconds, and 12 gives 60, still in
        // seconds because the test is strictly above 60. A count of 13 gives 65, which integer
        // division turns into 1 in minutes.
        int waitSecond = count * 5;

        string minStr = TEXT.LABEL("MINUTES");
        string secondStr = TEXT.LABEL("Second");
        string str = string.Empty;

        if (waitSecond > 60)
        {
            waitSecond = waitSecond / 60;
            str = string.Format(TEXT.MESSAGE("WaitQue"), count, waitSecond + minStr);
        }
        else 
        {
            str = string.Format( TEXT.MESSAGE("WaitQue"), count, waitSecond + secondStr);
        }
        
        mText.text = str;
    }
}
