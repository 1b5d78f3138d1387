// Stands for the voice-chat SDK's scene object (YunvaIM): recording and playing voice clips. No
// voice service, microphone or speaker can be had here: a recording keeps its path and length, a
// clip on this machine "plays" and finishes at once (result 0), a clip only at a URL can't be
// fetched and finishes with result 1 "not connected", and an upload answers "not connected" too.
// The instance comes from the game's YunvaIM.MonoSingleton. Results are built through
// YunvaMsgBase.GetMsg as the native side would and handed out on the next Update.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace YunvaIM
{
    public class YunVaImSDK : MonoSingleton<YunVaImSDK>
    {
        private readonly Dictionary<ProtocolEnum, Queue<Action<object>>> requestCallbacks = new Dictionary<ProtocolEnum, Queue<Action<object>>>();
        private string recordPath;
        private string recordExt;
        private DateTime recordStart;
        private bool recording;
        private uint appId;
        private string dataPath;

        /// <summary>
        /// Keeps the app id and the folder for voice files; there is no service to join, so this
        /// always succeeds locally (0).
        /// </summary>
        public int YunVa_Init(uint context, uint appId, string path, bool isTest, bool oversea)
        {
            this.appId = appId;
            dataPath = path;
            YunvaLogPrint.YvDebugLog("YunVa_Init", string.Format("appId:{0},path:{1}", appId, path));
            return 0;
        }

        public void RecordStartRequest(string filePath, int speech, string ext)
        {
            recordPath = filePath;
            recordExt = ext;
            recordStart = DateTime.UtcNow;
            recording = true;
        }

        /// <summary>
        /// Ends the recording; recordResp gets its length and path. There is no upload or speech
        /// service, so the upload and speech callbacks are never called.
        /// </summary>
        public void RecordStopRequest(Action<ImRecordStopResp> recordResp, Action<ImUploadFileResp> uploadResp, Action<ImSpeechStopResp> speechResp)
        {
            if (!recording)
            {
                return;
            }
            recording = false;
            uint parser = YunVaImInterface.parser_new();
            YunVaImInterface.parser_set_integer(parser, 1, (int)(DateTime.UtcNow - recordStart).TotalMilliseconds);
            YunVaImInterface.parser_set_string(parser, 2, recordPath);
            YunVaImInterface.parser_set_string(parser, 3, recordExt ?? string.Empty);
            Request(ProtocolEnum.IM_RECORD_STOP_RESP, parser, recordResp == null ? (Action<object>)null : data => recordResp((ImRecordStopResp)data));
        }

        /// <summary>
        /// Sends a clip up to the voice service for its url; there is no service to reach, so the
        /// answer on a later frame is result 1 "not connected" with no url.
        /// </summary>
        public void UploadFileRequest(string filePath, string fileId, Action<ImUploadFileResp> callback)
        {
            uint parser = YunVaImInterface.parser_new();
            YunVaImInterface.parser_set_integer(parser, 1, 1);
            YunVaImInterface.parser_set_string(parser, 2, "not connected");
            YunVaImInterface.parser_set_string(parser, 3, fileId ?? string.Empty);
            YunVaImInterface.parser_set_string(parser, 4, string.Empty);
            Request(ProtocolEnum.IM_UPLOAD_FILE_RESP, parser, callback == null ? (Action<object>)null : data => callback((ImUploadFileResp)data));
        }

        /// <summary>
        /// Plays a clip; returns 0 when the request is taken, and the finish comes on a later frame.
        /// </summary>
        public int RecordStartPlayRequest(string filePath, string url, string fileId, Action<ImRecordFinishPlayResp> callback)
        {
            bool local = !string.IsNullOrEmpty(filePath) && File.Exists(filePath);
            uint parser = YunVaImInterface.parser_new();
            YunVaImInterface.parser_set_integer(parser, 1, local ? 0 : 1);
            YunVaImInterface.parser_set_string(parser, 2, local ? "play finished" : "not connected");
            YunVaImInterface.parser_set_string(parser, 3, fileId ?? string.Empty);
            Request(ProtocolEnum.IM_RECORD_FINISH_PLAY_RESP, parser, callback == null ? (Action<object>)null : data => callback((ImRecordFinishPlayResp)data));
            return 0;
        }

        /// <summary>
        /// A clip finishes as soon as it starts here, so there is nothing left to stop: the finish
        /// already queued is still reported.
        /// </summary>
        public void RecordStopPlayRequest()
        {
            YunvaLogPrint.YvDebugLog("RecordStopPlayRequest", requestCallbacks.ContainsKey(ProtocolEnum.IM_RECORD_FINISH_PLAY_RESP) ? "finish pending" : "nothing playing");
        }

        private void Request(ProtocolEnum type, uint parser, Action<object> callback)
        {
            Queue<Action<object>> callbacks;
            if (!requestCallbacks.TryGetValue(type, out callbacks))
            {
                callbacks = new Queue<Action<object>>();
                requestCallbacks[type] = callbacks;
            }
            callbacks.Enqueue(callback);
            YunvaMsgBase.GetMsg((uint)type, parser);
            YunVaImInterface.parser_free(parser);
        }

        private void Update()
        {
            while (YunVaImInterface.eventQueue.Count > 0)
            {
                InvokeEventClass ev = YunVaImInterface.eventQueue.Dequeue();
                Queue<Action<object>> callbacks;
                if (requestCallbacks.TryGetValue(ev.eventType, out callbacks) && callbacks.Count > 0)
                {
                    Action<object> callback = callbacks.Dequeue();
                    if (callbacks.Count == 0)
                    {
                        requestCallbacks.Remove(ev.eventType);
                    }
                    if (callback != null)
                    {
                        callback(ev.dataObj);
                    }
                }
                EventListenerManager.Invoke(ev.eventType, ev.dataObj);
            }
        }
    }
}
