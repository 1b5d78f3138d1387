/*
 * Holds chat messages that could not be sent, with channel and private messages in separate lists
 * and each entry guarded by a 120-second timer. If the timer fires first, the message's
 * sendCallback receives TimeOut and the entry is flagged but left in its list. A reconnect
 * notification from the SDK then drops the flagged entries and resends the rest. The Stop methods
 * let a caller cancel an entry's timer and remove the entry.
 */
using UnityEngine;
using System.Collections.Generic;
using YunvaIM;

/// <summary>
/// 重发管理,区分频道和私聊消息
/// </summary>
public class ResendManager : ChatSingleton<ResendManager>
{
	/// <summary>
	/// 可用于允许的断线最大时间
	/// </summary>
	const float MAX_WAIT_TIME = 120.0f;
	class DelayMsg
	{
        public ChatPlayer chatOp;
		public MsgBase msg;
		public bool timeOut;
		/// <summary>
		/// Timer run on the GameManager; stopped when the entry is resent or removed.
		/// </summary>
		public MonoTimer timer;
	}
	public override void Init()
	{
		base.Init();
		// Registered in Init; the handler empties both lists on every reconnect.
		YunvaIM.EventListenerManager.AddListener(ProtocolEnum.IM_RECONNECTION_NOTIFY, OnReconnectNotify);
	}

	/// <summary>
	/// Resends channel messages first, then private ones, in queue order. Reaching an entry that
	/// has timed out drops it and goes on with the entries behind it.
	/// </summary>
	private void OnReconnectNotify(object data)
	{
		while(channelQ.Count > 0)
		{
			DelayMsg delayMsg = channelQ[0];
			// Removed before sending, so each entry is resent at most once.
			channelQ.RemoveAt(0);
			if(delayMsg.timeOut)
			{
				continue;
			}
			delayMsg.timer.StopTimer();
			MsgBase msg = delayMsg.msg;
			TabChannelDataManager tab = ChatSingleton<TabChannelDataManager>.instance;
			// The message's own sendCallback, if it has one, receives the resend result.
			tab.SendChannelMessage(msg, false, "secondly", (SendState state) =>
			{
				if (msg.sendCallback != null)
				{
					msg.sendCallback(state);
				}
			}, null);
		}
        while (p2pQ.Count > 0)
        {
            DelayMsg delayMsg = p2pQ[0];
            p2pQ.RemoveAt(0);
            if (delayMsg.timeOut)
            {
                continue;
            }
            delayMsg.timer.StopTimer();
            MsgBase msg = delayMsg.msg;
            ChatPlayer chatOp = delayMsg.chatOp;
            var tab = ChatSingleton<tabP2PDataManager>.instance;
            tab.SendP2PMessage(chatOp, msg, false, "secondly", (SendState state) =>
            {
                if (msg.sendCallback != null)
                {
                    msg.sendCallback(state);
                }
            });
        }
	}

	#region 频道部分
	List<DelayMsg> channelQ = new List<DelayMsg>();

	/// <summary>
	/// Returns false only when the matching entry has already timed out, which leaves it in the
	/// list. A stopped entry, or no match at all, returns true.
	/// </summary>
	public bool StopChannelDelay(MsgBase msg)
	{
		for (int i = 0; i < channelQ.Count; i++)
		{
			DelayMsg delayMsg = channelQ[i];
			if (delayMsg.msg == msg)
			{
				if (delayMsg.timeOut)
				{
					return false;
				}
				delayMsg.timer.StopTimer();
				channelQ.RemoveAt(i);
				break;
			}
		}
		return true;
	}

	public void QueueChannelDelay(MsgBase msg)
	{
		var timer = new MonoTimer();
		DelayMsg delay = new DelayMsg();
		delay.msg = msg;
		delay.timeOut = false;
		delay.timer = timer;

		// On expiry the caller is told TimeOut and the entry is flagged, so a later reconnect
		// skips it.
		Singleton<GameManager>.inst.StartCoroutine(timer.TimeOut(MAX_WAIT_TIME, () =>
		{
			if (msg.sendCallback != null)
			{
				msg.sendCallback(SendState.TimeOut);
			}
			delay.timeOut = true;
		}, null));
		channelQ.Add(delay);
	}
	#endregion

	#region 私聊部分
	List<DelayMsg> p2pQ = new List<DelayMsg>();

	/// <summary>
	/// Same rules as StopChannelDelay, applied to the private list.
	/// </summary>
	public bool StopP2PDelay(MsgBase msg)
	{
		for (int i = 0; i < p2pQ.Count; i++)
		{
			DelayMsg delayMsg = p2pQ[i];
			if (delayMsg.msg == msg)
			{
				if (delayMsg.timeOut)
				{
					return false;
				}
				delayMsg.timer.StopTimer();
				p2pQ.RemoveAt(i);
				break;
			}
		}
		return true;
	}

    public void QuequeP2PDelay(ChatPlayer chatOp, MsgBase msg)
	{
		var timer = new MonoTimer();
		DelayMsg delay = new DelayMsg();
		delay.msg = msg;
		delay.timeOut = false;
		delay.timer = timer;
		// The recipient is kept so the resend after a reconnect goes to the same player.
		delay.chatOp = chatOp;

		Singleton<GameManager>.inst.StartCoroutine(timer.TimeOut(MAX_WAIT_TIME, () =>
		{
			if (msg.sendCallback != null)
			{
				msg.sendCallback(SendState.TimeOut);
			}
			delay.timeOut = true;
		}, null));
		p2pQ.Add(delay);
	}
	#endregion
}
