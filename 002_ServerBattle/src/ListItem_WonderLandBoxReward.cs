/*
 * Floating reward text. Begin shows the text at full opacity and waits the given delay. The item
 * then fades out over 0.25 s while rising 100 units, and destroys its own GameObject when the move
 * tween ends.
 */
using System.Collections;
using UnityEngine;

public class ListItem_WonderLandBoxReward : MonoBehaviour
{
	private void Awake()
	{
		this.mySprite = base.GetComponent<UISprite>();
		this.myText = base.GetComponentInChildren<UILabel>();
	}

	public void Begin(float delay)
	{
		base.StartCoroutine(this.DoTween(delay));
	}

	private IEnumerator DoTween(float delay)
	{
		this.myText.text = this.text;
		this.mySprite.alpha = 1f;
		float startTime = Time.time;
		// The wait checks Time.time at each frame end, so a delay of 0 or less goes straight to
		// the tweens.
		while (Time.time - startTime < delay)
		{
			yield return new WaitForEndOfFrame();
		}
		TweenAlpha.Begin(base.gameObject, 0.25f, 0f);
		TweenPosition tp = TweenPosition.Begin(base.gameObject, 0.25f, base.transform.localPosition + Vector3.up * 100f);
		tp.eventReceiver = base.gameObject;
		// The tween calls OnTweenFinish by name on this object, so renaming that method stops the
		// self-destruction.
		tp.callWhenFinished = "OnTweenFinish";
		yield break;
	}

	private void OnTweenFinish()
	{
		Object.DestroyImmediate(base.gameObject);
	}

	public string text;

	private UILabel myText;

	private UISprite mySprite;
}
