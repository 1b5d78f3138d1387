/*
 * Scrolls queued notices across a bar near the bottom of the screen, one at a time, with camp
 * icons placed inside the text. Update moves NoticeManager's AboveQue into a local list and acts
 * only on its head, using the notice's status: None runs InitPos, which lays out the text and
 * icons; Process starts the MoveToLeft coroutine; Done destroys that notice's icons and removes
 * it. MoveToLeft sets the status to Move at once, so Update starts it only once per notice and
 * then waits until it sets Done. When the list is empty the panel hides and the counter that
 * controls the first-notice delay is reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_NoticeAbove : IPanel
{
    public UISprite CampPrefab;
    public Vector3 WidgetStartPos = new Vector3(280f, 0f, 0f);

    private UILabel mLabel;
    private UILabel tempLabel;
    private Transform mWidget;
    private UISprite mBG;

    private List<IconInfo> icoPosList = new List<IconInfo>();
    private List<NoticeInfo> noticeList = new List<NoticeInfo>();
    private NoticeInfo curNotice;
    private List<GameObject> mCachedCamp = new List<GameObject>();

    /// <summary>
    /// Number of notices finished since the list was last empty; MoveToLeft waits 15 seconds before
    /// scrolling only while it is 0.
    /// </summary>
    private int count = 0;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_NoticeAbove>(this);
        mWidget = this.transform.FindChild("Widget");
        mLabel = mWidget.FindChild("Label_Message").GetComponent<UILabel>();
        tempLabel = mWidget.FindChild("Label_Temp").GetComponent<UILabel>();
        mBG = this.transform.FindChild("Sprite_BG").GetComponent<UISprite>();

        SetShowPosition(new Vector2(0, IPanel.GetBottom(UI.GetRootPanel()).y + 11));//避免bandangao与copyright重叠

        mBG.alpha = 0f;
        // The bar starts with a hidden background and the widget at its start X; MoveToLeft makes
        // the background visible once scrolling begins.
        mWidget.localPosition = WidgetStartPos;
    }

    /// <summary>
    /// Each '%' followed by a three-character code becomes eight spaces in the label, plus an icon
    /// placed at the printed width of the text before it. For "A%M01B%M02C" the pieces are "A",
    /// "M01B" and "M02C". The first icon goes at the width of "A". The second piece becomes eight
    /// spaces plus "B", so the second icon goes at the width of "A", eight spaces and "B". Codes
    /// M01 and M02 map to sprites camp1 and camp2, other codes are used as sprite names as they
    /// are, and M00 is removed without an icon.
    /// </summary>
    void InitLayout()
    {
        icoPosList.Clear();
        mLabel.text = curNotice.text;
        string[] arr = mLabel.text.Split('%');
        string str = string.Empty;
        // The last piece has no '%' after it, so the loop stops one short of the array length.
        for (int i = 0;i < arr.Length - 1;i++)
        {
            str += arr[i];
            tempLabel.text = str;
            Vector2 widthSize = NGUIText.CalculatePrintedSize(str);
            // A piece shorter than three characters after a '%' is kept as plain text.
            if (arr[i + 1].Length < 3) { str += "%"; continue; }
            string iconName = arr[i+1].Substring(0, 3);
            if (iconName == "M00")
            {
                mLabel.text = mLabel.text.Replace("%M00", string.Empty);
                continue;
            }

            string key = "%" + iconName;
            // Replace changes every occurrence of the key in the label, not only the current one.
            mLabel.text = mLabel.text.Replace(key, "        ");
            Vector2 vec = new Vector2(widthSize.x, 3);
            // The code inside the next piece is swapped for the same eight spaces, so later widths
            // are measured as the label will actually print.
            arr[i + 1] =  arr[i+1].Replace(iconName,"        ");

            if (iconName == "M01") iconName = "camp1";
            if (iconName == "M02") iconName = "camp2";
            IconInfo Ioninfo = new IconInfo()
            {
                Name = iconName,
                Pos = vec
            };
            icoPosList.Add(Ioninfo);
        }
        CreateIcons();
    }

    /// <summary>
    /// Moves a character at a time through str, measuring the printed size. Each time the line
    /// would exceed width it adds the unused gap (width minus the last width that fit) to the total
    /// and restarts the line with that character.
    /// </summary>
    float GetStrTotalDiffWidth(string str, float width)
    {
        float diffWidth = 0;
        Vector3 curSize = Vector3.zero;
        Vector3 lastSize = Vector3.zero;
        tempLabel.text = string.Empty;
        for (int i = 0; i < str.Length; i++)
        {
            tempLabel.text += str.Substring(i, 1);
            curSize = NGUIText.CalculatePrintedSize(tempLabel.text);
            if (curSize.x > width)
            {
                diffWidth += (width - lastSize.x);
                tempLabel.text = str.Substring(i, 1);
            }
            else
            {
                lastSize = curSize;
            }
        }
        return diffWidth;
    }

    void CreateIcons()
    {
        foreach (IconInfo info in icoPosList)
        {
            GameObject go = (GameObject)(Instantiate(CampPrefab.gameObject));
            UISprite uis = go.GetComponent<UISprite>();
            uis.spriteName = info.Name;
            // The icons are children of the message label, so they move with it while MoveToLeft
            // slides the widget.
            go.transform.parent = mLabel.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = mLabel.transform.localPosition + info.Pos;
            mCachedCamp.Add(go);
        }
    }

    void Update()
    {
        // The whole shared queue is drained each frame, so notices that arrive during playback
        // wait in noticeList in arrival order.
        while(NoticeManager.Inst.AboveQue.Count > 0)
        {
            NoticeInfo notice = NoticeManager.Inst.AboveQue.Dequeue();
            noticeList.Add(notice);
        }

        if (noticeList.Count > 0)
        {
            curNotice = noticeList[0];
            //播放完毕 删除
            if (curNotice.status == NoticeInfo.State.Done)
            {
                for (int i = 0;i < mCachedCamp.Count;i++)
                {
                    // The icons created for the finished notice are destroyed here, before it
                    // leaves the list.
                    GameObject.DestroyImmediate(mCachedCamp[i], true);
                }
                mCachedCamp.Clear();
                noticeList.RemoveAt(0);
                count++;
            }
            //未开始 初始化播放条
            else if (curNotice.status == NoticeInfo.State.None) InitPos();
            //播放中 
            else if (curNotice.status == NoticeInfo.State.Process) StartCoroutine(MoveToLeft(count));
        }
        else if (IsVisible()) 
        {
            count = 0;
            SetVisible(false, false);
        }
    }

    void InitPos()
    {
        // The list is only emptied here; icon objects are destroyed in the Done branch of Update.
        mCachedCamp.Clear();
        mWidget.localPosition = WidgetStartPos;
        this.InitLayout();
        // Setting Process makes the next Update start MoveToLeft.
        curNotice.status = NoticeInfo.State.Process;
    }

    IEnumerator MoveToLeft(int type)
    {
        // Move is neither None, Process nor Done, so Update leaves the head notice alone while
        // this coroutine runs.
        curNotice.status = NoticeInfo.State.Move;
        if (count == 0)
        {
            yield return new WaitForSeconds(15);
        }
        
        Vector3 curPos = mWidget.localPosition;
        float moveLen = Mathf.Abs(curPos.x - WidgetStartPos.x);
        //移动的长度要大于 label的宽度+背景宽度
        while (moveLen <= mLabel.width + mBG.width + 20) 
        {
            yield return new WaitForFixedUpdate();
            mBG.alpha = 1f;
            // The widget moves left by the notice's speed once per fixed update, so the scroll
            // rate follows the physics timestep rather than the frame rate.
            mWidget.localPosition -= new Vector3(curNotice.speed, 0f, 0f);
            moveLen = Mathf.Abs(mWidget.localPosition.x - WidgetStartPos.x);
        }
        curNotice.status = NoticeInfo.State.Done;
        
    }

    void StartMove()
    {
    }
}
