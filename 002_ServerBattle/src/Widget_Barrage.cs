using UnityEngine;

/// <summary>
/// One wedding comment flying across the screen: the sender's camp, name and message, with a
/// frame chosen by the comment.
/// </summary>
public class Widget_Barrage : MonoBehaviour
{
    // The label that moves; its width tells when the comment has left the screen.
    public GameObject label;
    private UISprite mFrame;
    private UISprite mCamp;

    void Awake()
    {
        label = transform.Find("Label_Msg").gameObject;
        mFrame = transform.Find("Sprite_Frame").GetComponent<UISprite>();
        mCamp = transform.Find("Sprite_Camp").GetComponent<UISprite>();
    }

    public void Init(WeddingManager.BarrageInfo info)
    {
        label.GetComponent<UILabel>().text = info.name + ": " + info.msg;
        mCamp.spriteName = info.camp == (int)Util.CampType.camp1 ? "zylm" : info.camp == (int)Util.CampType.camp2 ? "hjwd" : string.Empty;
        mFrame.spriteName = "barrage_frame" + info.frame;
    }
}
