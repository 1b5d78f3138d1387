using UnityEngine;
using YunvaIM;

/// <summary>
/// A voice bubble in the chat window. Clicking plays its clip through AudioManager and stops any
/// other clip played by hand; the auto-play queue calls StopCurrent before it takes over.
/// </summary>
public class VoiceItem : MonoBehaviour
{
    private static VoiceItem mCurrent;

    private VoiceMsgData mData;
    private UILabel mTime;
    private UISprite mUnread;
    private bool mPlaying;

    void Awake()
    {
        Transform t = transform.Find("Time");
        if (t != null)
            mTime = t.GetComponent<UILabel>();
        t = transform.Find("Unread");
        if (t != null)
            mUnread = t.GetComponent<UISprite>();
        UIEventListener.Get(gameObject).onClick = OnClick;
    }

    public void Init(VoiceMsgData data)
    {
        mData = data;
        if (mTime != null && data != null)
            mTime.text = data.SendTime.ToString("HH:mm");
        if (mUnread != null)
            mUnread.enabled = data != null && !data.hasPlayed;
    }

    void OnClick(GameObject go)
    {
        if (mData == null)
            return;
        if (mCurrent == this && mPlaying)
        {
            StopCurrent();
            return;
        }
        StopCurrent();

        mCurrent = this;
        mPlaying = true;
        mData.hasPlayed = true;
        if (mUnread != null)
            mUnread.enabled = false;
        ChatSingleton<AudioManager>.instance.PlayAudio(mData, state =>
        {
            // The clip is over once it neither plays nor waits for its download: stopped, ended or failed.
            if (state != null && !state.isPlaying && !state.downloadStart)
            {
                mPlaying = false;
                if (mCurrent == this)
                    mCurrent = null;
            }
        });
    }

    /// <summary>
    /// Stops the clip a player started by hand, if any.
    /// </summary>
    public static void StopCurrent()
    {
        VoiceItem item = mCurrent;
        mCurrent = null;
        if (item == null || !item.mPlaying)
            return;
        item.mPlaying = false;
        if (item.mData != null)
            ChatSingleton<AudioManager>.instance.StopAudio(item.mData);
    }

    void OnDestroy()
    {
        if (mCurrent == this)
            mCurrent = null;
    }
}
