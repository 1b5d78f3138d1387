/*
 * Shows a one-line scrolling notice: OnNotice makes the background visible, sets the text and
 * tweens the label leftward, and OnNoticeFinish hides it again and moves the label back to its
 * start position when the tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_Notice : IPanel
{
    Dictionary<string, UILabel> labelDic;
    Dictionary<string, UISprite> spriteDic;

    public void OnNotice(string content)
    {
        spriteDic["Notice"].alpha = 1;
        labelDic["Notice"].text = content;
        Vector2 printSize = NGUIText.CalculatePrintedSize(content);
        // The target lies 1280 units plus the text's printed width to the left, so the whole
        // string passes out of view before it stops.
        Vector3 targetPos = -Vector3.right * (1280f + printSize.x) + labelDic["Notice"].transform.localPosition;
        // The duration is half a second per character, so a 20-character notice scrolls for 10
        // seconds.
        TweenPosition tp = TweenPosition.Begin(labelDic["Notice"].gameObject, content.Length / 2f, targetPos);
        tp.worldSpace = false;
        tp.AddOnFinished(OnNoticeFinish);
    }

    void OnNoticeFinish()
    {
        spriteDic["Notice"].alpha = 0;
        labelDic["Notice"].text = string.Empty;
        // This hard-coded position is where the next OnNotice starts its scroll from.
        labelDic["Notice"].transform.localPosition = new Vector3(648, 300, -200);
    }
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Notice>(this);
        this.labelDic = UI.GetUIElement<UILabel>(this.transform);
        this.spriteDic = UI.GetUIElement<UISprite>(this.transform);
    }

}
