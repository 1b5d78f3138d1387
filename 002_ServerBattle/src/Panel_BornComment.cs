/*
 * Plays a one-off message panel. OnAwake loads the message and two sound paths from TextEmotion
 * row TextEmotionID, choosing the message column by CFG.Language. After OnOpen, OnUpdate types one
 * more character every DisplaySpeed seconds. Once StartFadeOffset seconds have passed it starts
 * the bar music once and fades the label and the panel. When the fade ends the panel removes and
 * destroys itself.
 */
using System;
using UnityEngine;
using DataProperty;
using Random = UnityEngine.Random;  // 设置Random的默认值为Unity

/// <summary>
/// @desc 主界面马屁界面
/// </summary>
public class Panel_BornComment : IPanel {
    public const int TextEmotionID = 9999;
    /// <summary>
    /// Seconds between typed characters.
    /// </summary>
    public float DisplaySpeed = 0.06f;
    public float StartFadeOffset = 5f;
    public float WordFadeOutTime = 2f;
    /// <summary>
    /// Seconds until the whole panel is transparent and destroyed; the label fades faster, over
    /// WordFadeOutTime.
    /// </summary>
    public float FadeOutTime = 3f;
    
    // UI资源
    private UILabel mLabel;
    
    // 缓存数据
    private string mTextSoundPath;
    private string mWordSoundPath;
    private Data mTextEmotionData;
    private string mTotalMsg;
    /// <summary>
    /// Starts at 0, so the first OnUpdate types a character at once.
    /// </summary>
    private float mOldTime;

    private int mDisplayedCnt;
    private string mDisplayMsg;
    private float mStartTime;
    private float mFadeStartTime;
    private bool mBeginFade = false;
    private float mFadeElapsedTime;

    // 生命周期函数
    protected override void OnAwake() {

        UI.AddPanel<Panel_BornComment>(this);

        mTextEmotionData = DataListManager.inst.GetData("TextEmotion", TextEmotionID);

        mTextSoundPath = mTextEmotionData.GetString("text_sound");
        mWordSoundPath = mTextEmotionData.GetString("word_sound");
        mTotalMsg = mTextEmotionData.GetString("msg_" + CFG.Language);

        mLabel = base.transform.FindChild("Label").GetComponent<UILabel>();
    }

    protected override void OnOpen() {

        // Existing sounds are paused and the BGM stopped before the text sound plays.
        SOUND.PauseAllSound();
        SOUND.StopBGM(true);
        PlayTextSound();
        mStartTime = Time.time;
    }

    protected override void OnUpdate() {

        if (Time.time - mOldTime > DisplaySpeed) {
            DisplayWords();
            mOldTime = Time.time;
        }

        // mBeginFade makes this block run only once, so PlayBarMusic starts a single time.
        if (!mBeginFade && (Time.time - mStartTime) >= StartFadeOffset) {
            mBeginFade = true;
            mFadeStartTime = Time.time;
            PlayBarMusic();
        }

        if (mBeginFade) {
            FadeOut();
        }
    }

    private void FadeOut() {
        mFadeElapsedTime = Time.time - mFadeStartTime;
        // One second into the fade the label alpha is 0.5 and the panel alpha about 0.667.
        mLabel.alpha = 1f - mFadeElapsedTime / WordFadeOutTime;
        GetUIPanel().alpha = 1f - mFadeElapsedTime / FadeOutTime;
        
        // The panel is removed from the UI registry before its GameObject is destroyed.
        if (mFadeElapsedTime >= FadeOutTime) {
            UI.RemovePanel<Panel_BornComment>(this);
            GameObject.DestroyImmediate(gameObject);
        }
    }

    // 播放酒吧音乐
    private void PlayBarMusic() {
        SOUND.PlayBGM("JiuBa", 1f);
    }

    // 显示文字
    private void DisplayWords() {
        if (mDisplayedCnt >= mTotalMsg.Length) {
            return;
        }

        string curStr = mTotalMsg.Substring(mDisplayedCnt, 1);
        string nextStr = string.Empty;
        if ((mDisplayedCnt + 2) <= mTotalMsg.Length) {
            nextStr = mTotalMsg.Substring(mDisplayedCnt, 2);
        }
        
        // The two-character sequence backslash-n is appended as a pair, so it is never split
        // across ticks.
        if (nextStr == "\\n") {
            mDisplayedCnt += 2;
            mDisplayMsg += nextStr;
        } else {
            mDisplayedCnt += 1;
            mDisplayMsg += curStr;
        }
        
        mLabel.text = mDisplayMsg;

        // 播放字体音
        PlayWordSound();
    }

    // 播放文字声音
    private void PlayWordSound() {
        // An empty path skips playback.
        if (mWordSoundPath != string.Empty) {
            SOUND.PlaySound(mWordSoundPath);
        }
    }

    // 播放整体文字声音
    protected void PlayTextSound() {
        if (mTextSoundPath != string.Empty) {
            SOUND.PlaySound(mTextSoundPath);
        }
    }
}
