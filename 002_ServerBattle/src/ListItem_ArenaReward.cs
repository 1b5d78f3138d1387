/*
 * Shows one reward entry: the "reward_" icon sprite and a " x count" label, both found in Awake.
 */
using UnityEngine;

public class ListItem_ArenaReward : MonoBehaviour
{
	private UISprite icon;
	private UILabel count;

	public void Init (string ico, int cnt)
	{
		icon.spriteName = "reward_" + ico;
		
		UISpriteData info = icon.atlas.GetSprite (icon.spriteName);
		count.text = " x " + cnt;
	}

	private void Awake ()
	{
		icon = transform.Find("RewardIco").GetComponent<UISprite>();
		count = transform.Find("RewardCnt").GetComponent<UILabel>();
	}
}
