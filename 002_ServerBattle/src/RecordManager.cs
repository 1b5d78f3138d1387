/*
 * Records voice through the YunvaIM SDK with the background music paused, and remembers each
 * recording path so CleanUp can delete the files. In the editor no SDK call is made, and the stop
 * callback never runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using YunvaIM;

/// <summary>
/// 录音管理者
/// </summary>
public class RecordManager : PlainSingleton<RecordManager>
{
	public override void Init()
	{
		base.Init();
	}
	List<string> cleanList = new List<string>();

	public void CleanUp()
	{
		foreach (var item in cleanList)
		{
			if (System.IO.File.Exists(item))
			{
				System.IO.File.Delete(item);
			}
		}
	}
	/// <summary>
	/// 开启录音
	/// </summary>
	public void startAudioRecord()
	{
		string noPath = string.Format("{0}/{1}.amr", Application.persistentDataPath, DateTime.Now.ToFileTime());
		// Queued for CleanUp before recording starts.
		cleanList.Add(noPath);
		SOUND.PauseBGM();
		if (!Application.isEditor)
		{
			MonoSingleton<YunVaImSDK>.instance.RecordStartRequest(noPath, 0, string.Empty);
		}
	}

	/// <summary>
	/// 结束录音
	/// </summary>
    /// <param name="callback"></param>
	public void stopAudioRecord(Action<uint, string> callback)
	{
		SOUND.ResumeBGM();
		if (!Application.isEditor)
		{
			// 录音完成，启动录音音频传输线程
			MonoSingleton<YunVaImSDK>.instance.RecordStopRequest(reData =>
			{
				// Hands the recording length and the saved path to the caller.
				uint time = reData.time;
				string strfilepath = reData.strfilepath;
				callback(time, strfilepath);
			}, null, null);
		}
	}
}
