/*
 * Plays one voice message through the YunvaIM SDK and reports its progress to the caller as
 * AudioState snapshots. PlayAudio picks a local file path or a remote URL from the message, sends
 * an early state, pauses the background music and starts the SDK play request. The SDK's
 * completion callback, or an immediate nonzero request code, then sends a final state and starts
 * the optional next coroutine, which is how AutoPlayQueue chains clips. StopAudio marks the
 * message so its completion is reported as stopped. PlainSingleton supplies a lazily built
 * singleton that needs no GameObject and has an Init hook.
 */
using YunvaIM;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 播放音频状态
/// </summary>
public class AudioState
{
	/// <summary>
	/// True in the early state sent for remote messages; false in every final state.
	/// </summary>
	public bool downloadStart;
	public bool isPlaying;
	public bool isStopped;
	public AudioState()
	{
		isPlaying = false;
		isStopped = false;
		downloadStart = false;
	}
	/// <summary>
	/// Leaves downloadStart at its default of false.
	/// </summary>
	public AudioState(bool isPlaying, bool isStopped)
	{
		this.isPlaying = isPlaying;
		this.isStopped = isStopped;
	}
}

/// <summary>
/// 没有GameObject的单例模式基类
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class PlainSingleton<T> where T : PlainSingleton<T>
{
    static T m_Instance;
	static PlainSingleton()
	{
	}

	protected PlainSingleton()
	{
	}

	public static T instance
	{
		get
		{
			// Builds the instance through Activator on first access and runs Init on it before
			// returning it; later reads get the same object.
			if (m_Instance == null)
			{
				m_Instance = Activator.CreateInstance<T>();
				m_Instance.Init();
			}
			return m_Instance;
		}
	}
	public virtual void Init()
	{
	}
}

/// <summary>
/// 音频播放器
/// </summary>
public class AudioManager : ChatSingleton<AudioManager>
{
	public class VoiceCallback
	{
		public VoiceMsgData data;
		public System.Action<AudioState> callback;
		public VoiceCallback(VoiceMsgData data, System.Action<AudioState> callback)
		{
			this.data = data;
			this.callback = callback;
		}
	}

	private VoiceMsgData mCurrent;
	private Dictionary<string, VoiceCallback> playMapping = new Dictionary<string, VoiceCallback>();
	public override void Init()
	{
		base.Init();
	}
	
	/// <summary>
	/// 播放一段音频,必传YunvaIM.VoiceMsgData数据
	/// </summary>
	/// <param name="data"></param>
	public void PlayAudio(YunvaIM.VoiceMsgData data, System.Action<AudioState> current, Func<IEnumerator> next = null)
	{
		// A local message sends voiceUrl as a file path and no URL, and a remote one does the
		// reverse, so one of the two carries voiceUrl and the other is null.
		string m_filePath = data.isLocalAudio ? data.voiceUrl : null;
		string m_fileUrl = data.isLocalAudio ? null : data.voiceUrl;
		// Remembered so the completion callback can tell whether a newer message has started
		// since.
		this.mCurrent = data;

		if (!string.IsNullOrEmpty(m_fileUrl))
		{
			var uri = new Uri(m_fileUrl, UriKind.Absolute);
			var localPath = uri.LocalPath;
			localPath = localPath.Substring(localPath.LastIndexOf('/') + 1);
						
			// UnLoaded and Downloaded both report downloadStart and fall through to the play
			// request. Downloading reports, starts next and returns early, so no second request is
			// made for a file that is still arriving.
			if (data.downloadState == LoadSate.UnLoaded)
			{
				// 开始下载文件，等待下载完成
				current.Invoke(new AudioState{ downloadStart = true});
			}
			else if (data.downloadState == LoadSate.Downloading)
			{
				current.Invoke(new AudioState(false, false) { downloadStart = true });
				if (next != null)
				{
					StartCoroutine(next());
				}
				return;
			}
			else if (data.downloadState == LoadSate.Downloaded)
			{
				current.Invoke(new AudioState{downloadStart = true});
			}
		}
		else
		{
            // A local file plays at once, so the early state already says playing.
            current.Invoke(new AudioState(true, false));
		}

        SOUND.PauseBGM();
		var fileId = data.voiceUrl;
		// The lambda captures data and current and runs when the SDK ends playback; a result of 0
		// is treated as a normal finish.
		int request = YunvaIM.MonoSingleton<YunvaIM.YunVaImSDK>.instance.RecordStartPlayRequest(m_filePath, m_fileUrl, fileId, (ImRecordFinishPlayResp reValue) =>
		{
			uint result = reValue.result;
			string resultDesc = reValue.describe;
			string ext = reValue.ext;
			if (result == 0)
			{
				var state = new AudioState();
				// StopAudio sets waitForStop. It is cleared here so that the next play of the same
				// message reports a normal finish.
				if (data.waitForStop)
				{
					data.waitForStop = false;
					state.isPlaying = false;
					state.isStopped = true;
				}
				else
				{
					state.isPlaying = false;
					state.isStopped = false;
				}
				// A remote file that did not reach Downloaded is reset to UnLoaded, so a later
				// PlayAudio requests it again.
				if (data.downloadState != YunvaIM.LoadSate.Downloaded)
				{
					data.downloadState = YunvaIM.LoadSate.UnLoaded;
					state.downloadStart = false;
				}
                current.Invoke(state);
                // 播完当前等待播放的
                if (next != null)
                {
                    StartCoroutine(next());
                }
			}
			else
			{
                var state = new AudioState(false, false);
				if (data.downloadState != YunvaIM.LoadSate.Downloaded)
                {
                    data.downloadState = YunvaIM.LoadSate.UnLoaded;
                    state.downloadStart = false;
                }
                current.Invoke(state);
                // 播完当前等待播放的
                if (next != null)
                {
                    StartCoroutine(next());
                }
			}
            // Background music resumes only if this message is still the latest one passed to
            // PlayAudio; otherwise the newer message's completion resumes it.
            if (data.voiceUrl == mCurrent.voiceUrl)
            {
                SOUND.ResumeBGM();
            }
		});

		// A nonzero return code is handled here with the same download reset, final state and
		// continuation as a failed playback.
		if (request != 0)
		{
            var state = new AudioState(false, false);
            if (data.downloadState != YunvaIM.LoadSate.Downloaded)
            {
                data.downloadState = YunvaIM.LoadSate.UnLoaded;
                state.downloadStart = false;
            }
            current.Invoke(state);

            // 播完当前等待播放的
            if (next != null)
            {
                StartCoroutine(next());
            }
		}
	}

	/// <summary>
	/// 仅仅将播放放入队列
	/// </summary>
	/// <param name="data"></param>
	/// <param name="callback"></param>
	private void QueueToPlay(YunvaIM.VoiceMsgData data, System.Action<AudioState> callback)
	{
		// 没在队列才添加
		if (!playMapping.ContainsKey(data.voiceUrl))
		{
			// Keyed by voiceUrl, so a second entry with the same URL is ignored and the first
			// callback is kept.
			playMapping.Add(data.voiceUrl, new VoiceCallback(data, callback));
		}
	}

	/// <summary>
	/// 停止播放音频
	/// </summary>
	public void StopAudio(YunvaIM.VoiceMsgData data)
	{
		YunvaIM.MonoSingleton<YunvaIM.YunVaImSDK>.instance.RecordStopPlayRequest();
		// Set after the stop request so that the completion callback reports isStopped true
		// instead of a plain finish.
		data.waitForStop = true;
	}
}
