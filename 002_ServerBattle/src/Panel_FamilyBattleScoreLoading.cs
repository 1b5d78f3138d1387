/*
 * Fills a progress bar from 0 to 1 over TotalTime seconds, taken from the manager's CenterCD on
 * awake. It then asks the manager to check and send the score and hides itself. text must be set
 * before opening, because OnOpen copies it into the label.
 */
using System.Collections;
using UnityEngine;

public class Panel_FamilyBattleScoreLoading:IPanel {
    public float TotalTime = 3;
    UIProgressBar pBar;
    UISprite thumb;
    UILabel label;
    float tMaxWidth = 56f;
    float tLimitValue =0.14f;
    float totalWidth = 313f;
    public string text;

    FamilyBattleManager mManager;

    public void SetValue (float value) {
		pBar.value = value;
    }
	
	protected override void OnAwake(){
		mManager = FamilyBattleManager.inst;
		pBar = GetComponentInChildren<UIProgressBar>();
		thumb = pBar.transform.Find("Foreground/t").GetComponent<UISprite>();
		label = transform.Find("Label").GetComponent<UILabel>();
        TotalTime = mManager.CenterCD;
	}

	protected override void OnOpen () {
        StartCoroutine(Do());
        label.text = text;
	}
	
	IEnumerator Do () {
		float startTime = Time.time;
		float passTime = Time.time - startTime;
		// The bar value is the fraction of time passed: with TotalTime 3, 1.5 seconds in gives
		// 0.5. The loop ends on the first frame after TotalTime has fully passed.
		while (passTime <= TotalTime) {
			float value = passTime / TotalTime;
			SetValue (value);
			yield return new WaitForEndOfFrame ();

			passTime = Time.time - startTime;
		}
        mManager.CheckSendScore();
        SetVisible(false, false, false);
	}
}
