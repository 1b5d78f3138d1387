/*
 * Plays a list of voice messages one after another and skips any already heard. Messages are
 * appended to autoPlayCallback; those from the online channel are also queued in onlineCache so
 * they can jump ahead when a paused run resumes. BeginAutoPlay plays the message at the cursor and
 * passes PlayNext to AudioManager.PlayAudio as its continuation. Each PlayNext moves the cursor to
 * the next unplayed entry and plays it the same way, until none is left and onFinished clears
 * mIsAutoPlaying. StopAutoPlay stops the current clip and sets autoPlayStopped, which the next
 * PlayNext consumes to end the chain.
 */
using YunvaIM;
using System;
using System.Collections;
using System.Collections.Generic;

public class AutoPlayQueue
{
    /// <summary>
    /// Cursor into autoPlayCallback. It points at the message playing or last examined, and can sit
    /// past the end after a manual check.
    /// </summary>
    private int index = 0;
    private bool mIsAutoPlaying;
    private bool mPaused;
    private List<VoiceMsgData> autoPlayCallback = new List<VoiceMsgData>();
    /// <summary>
    /// Online-channel messages in arrival order; CheckAndPlayOnlineFirst empties it.
    /// </summary>
    private Queue<VoiceMsgData> onlineCache = new Queue<VoiceMsgData>();
    private VoiceMsgData mCurrentVoice;
    private Action onFinished;
    /// <summary>
    /// Set by StopAutoPlay and read by the next PlayNext, which then ends the chain instead of
    /// advancing.
    /// </summary>
    private bool autoPlayStopped = false;
    private Action onAutoPlayStop;

    /// <summary>
    /// 所有可播放对象
    /// </summary>
    public List<VoiceMsgData> AutoPlayCallback
    {
        get { return this.autoPlayCallback; }
    }
    /// <summary>
    /// 当前播放索引
    /// </summary>
    public int PlayIndex
    {
        get { return index; }
        set { index = value; }
    }

    /// <summary>
    /// 查找该索引后的一个可播放元素
    /// </summary>
    /// <param name="check"></param>
    /// <returns></returns>
    private VoiceMsgData FindNextToAutoPlay(bool check)
    {
        // With check set, the entry at the cursor itself may be returned; otherwise the search
        // starts after it. Example: with hasPlayed flags [true, false, true], index 0 and check
        // true, entry 0 is played, so the loop moves index to 1 and returns that entry. When
        // nothing unplayed remains, index is left on the last entry.
        if (index < 0 || index >= autoPlayCallback.Count)
        {
            return null;
        }

        if (check)
        {
            var voice = autoPlayCallback[index];
            if (!voice.hasPlayed)
            {
                return voice;
            }
        }

        while (index + 1 < autoPlayCallback.Count)
        {
            var voice = autoPlayCallback[++index];
            if (!voice.hasPlayed)
            {
                return voice;
            }
        }
        return null;
    }
    /// <summary>
    /// 查找播放对象
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    private bool FindAndUpdateIndex(VoiceMsgData target)
    {
        if (target != null)
        {
            bool found = false;
            int i = 0;
            for (; i < autoPlayCallback.Count; i++)
            {
                var item = autoPlayCallback[i];
                // 找到索引，设置
                if (object.ReferenceEquals(item, target))
                {
                    found = true;
                    break;
                }
            }
            // 找到了，继续播放
            if (found)
            {
                index = i;
                return true;
            }
        }
        return false;
    }

    public void QueueToAutoPlay(VoiceMsgData data)
    {
        autoPlayCallback.Add(data);
        // Online messages stay in the main list as well, so emptying the cache never removes them
        // from the normal order.
        if (data.Source == MsgSouce.Channel_Online)
        {
            onlineCache.Enqueue(data);
        }
    }

    /// <summary>
    /// 是否正在自动播放中
    /// </summary>
    public bool IsAutoPlaying
    {
        get { return mIsAutoPlaying; }
    }

    /// <summary>
    /// 自动播放是否暂停了
    /// </summary>
    public bool Pause
    {
        get { return mPaused; }
    }

    public bool CheckAndPlayOnlineFirst(out VoiceMsgData data)
    {
        bool first = true;
        bool success = false;
        data = null;

        // Empties the whole cache. Only the first unplayed entry is tried, and the rest are
        // dropped.
        while (onlineCache.Count > 0)
        {
            var online = onlineCache.Dequeue();
            if (!online.hasPlayed)
            {
                if (first)
                {
                    first = false;
                    success = FindAndUpdateIndex(online);
                    if (success)
                    {
                        data = online;
                    }
                }
            }
        }
        return success;
    }

    /// <summary>
    /// 检查并自动播放
    /// </summary>
    public void CheckAutoPlay(bool manual = false)
    {
        int count = autoPlayCallback.Count;
        if (count <= 0)
        {
            return;
        }

        if (!mIsAutoPlaying)
        {
            VoiceMsgData next = null;
            // Manual mode clears the online cache and moves the cursor past the end. next stays
            // null, so the method returns without starting playback.
            if (manual)
            {
                if (onlineCache.Count > 0)
                {
                    onlineCache.Clear();
                }
                index = autoPlayCallback.Count;
            }
            else
            {
                next = FindNextToAutoPlay(true);
            }
            if (next == null)
            {
                mIsAutoPlaying = false;
                return;
            }

            // Any clip started outside the queue is stopped before the run begins.
            VoiceItem.StopCurrent();

            if (mPaused)
            {
                mPaused = false;
            }

            mIsAutoPlaying = true;
            // The action passed here becomes onFinished and marks the run as over.
            BeginAutoPlay(next, () =>
            {
                mIsAutoPlaying = false;
            });
            autoPlayStopped = false;
        }
        else if (mPaused)
        {
            // While a run is paused, a call resumes it from the first unplayed online message, if
            // there is one.
            VoiceMsgData data = null;
            if (CheckAndPlayOnlineFirst(out data))
            {
                StartAutoPlay(data);
            }
        }
    }

    /// <summary>
    /// 开始从目标开始自动播放
    /// </summary>
    /// <param name="target"></param>
    public void StartAutoPlay(VoiceMsgData target)
    {
        if (target.hasPlayed)
        {
            return;
        }

        if (mPaused)
        {
            mPaused = false;
        }

        // The target must be in the list by reference; if it is not, nothing starts, but the pause
        // flag has already been cleared.
        if (!FindAndUpdateIndex(target))
        {
            return;
        }
        mIsAutoPlaying = true;
        BeginAutoPlay(target, () =>
        {
            mIsAutoPlaying = false;
        });
        autoPlayStopped = false;
    }

    public VoiceMsgData CurrentAuto
    {
        get
        {
            return mCurrentVoice;
        }
    }

    /// <summary>
    /// 停止自动播放
    /// </summary>
    public void StopAutoPlay(bool pause = false, Action onAutoPlayStop = null)
    {
        // The callback is stored even when nothing is playing; the next PlayNext after a stop
        // invokes it.
        this.onAutoPlayStop = onAutoPlayStop;
        if (mIsAutoPlaying)
        {
            // StopAudio ends the current clip early. Its completion then runs PlayNext, which sees
            // autoPlayStopped.
            ChatSingleton<AudioManager>.instance.StopAudio(mCurrentVoice);
            autoPlayStopped = true;
            // A full stop clears mIsAutoPlaying at once through onFinished. A pause leaves it set,
            // so CheckAutoPlay resumes through its paused branch.
            if (!pause)
            {
                this.onFinished();
            }
            else
            {
                mPaused = true;
            }
        }
    }

    /// <summary>
    /// 根据index播放
    /// </summary>
    /// <returns></returns>
    public IEnumerator PlayNext()
    {
        // Runs to completion on its first step, so starting it as a coroutine plays the next clip
        // in the same frame.
        if (autoPlayStopped)
        {
            autoPlayStopped = false;
            if (onAutoPlayStop != null)
            {
                onAutoPlayStop();
            }
            yield break;
        }
        var data = FindNextToAutoPlay(false);
        if (data != null)
        {
            mCurrentVoice = data;
            // The message's own autoCallBack receives every AudioState, and PlayNext is passed
            // again so the chain continues.
            var nextLocal = new AudioManager.VoiceCallback(data, data.autoCallBack);
            ChatSingleton<AudioManager>.instance.PlayAudio(nextLocal.data, (AudioState audioState) =>
            {
                nextLocal.callback(audioState);
            }, PlayNext);
        }
        else
        {
            this.onFinished();
        }
    }

    /// <summary>
    /// Both callers position the cursor on data first, so the following PlayNext searches onward
    /// from there.
    /// </summary>
    private void BeginAutoPlay(VoiceMsgData data, Action onFinished)
    {
        if (data == null)
        {
            return;
        }
        this.onFinished = onFinished;
        mCurrentVoice = data;

        var first = new AudioManager.VoiceCallback(data, data.autoCallBack);
        ChatSingleton<AudioManager>.instance.PlayAudio(first.data, (AudioState audioState) =>
        {
            first.callback(audioState);
        }, PlayNext);
    }
}
