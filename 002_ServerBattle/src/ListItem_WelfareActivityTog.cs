/*
 * Turns a UIToggle into a tab for one gift pack. Init stores the pack, grid and key, and replaces
 * the toggle's change handlers with the single supplied delegate. It then labels the tab with the
 * pack name and shows the "Red" child sprite when the pack's Event flag is set. Awake must run
 * before Init, since Init uses the cached toggle.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_WelfareActivityTog : MonoBehaviour
{
	public void Init(GiftPack pack, EventDelegate valueChange, UIGrid grid, string key)
	{
		this.myPack = pack;
		this.Grid = grid;
		this.Key = key;
		List<EventDelegate> onChange = new List<EventDelegate>();
		onChange.Add(valueChange);
		this.myTog.onChange = onChange;
		// The label is looked up only here, so SetOutline needs Init to have run first.
		this.label = base.transform.GetComponentInChildren<UILabel>();
		this.label.text = pack.Name;
		if (this.myPack.Event)
		{
			this.SetEvent(true);
		}
		else
		{
			this.SetEvent(false);
		}
	}

	private void Awake()
	{
		this.myTog = base.GetComponent<UIToggle>();
	}

	public void SetEvent(bool enable)
	{
		base.transform.FindChild("Red").GetComponent<UISprite>().enabled = enable;
	}

	public void SetOutline(bool isbool)
	{
		if (isbool)
		{
			this.label.effectStyle = UILabel.Effect.Outline;
		}
		else
		{
			this.label.effectStyle = UILabel.Effect.None;
		}
	}

	public UIToggle Tog
	{
		get
		{
			return this.myTog;
		}
	}

	public UIGrid Grid;

	public GiftPack myPack;

	public string Key;

	public UIEventListener.VoidDelegate Click;

	private UIToggle myTog;

	private UILabel label;
}
