/*
 * Battle HUD that counts down between waves, shows escape and wave counters, and flashes a warning
 * overlay. On open, UIStretch moves the top and bottom warning widgets apart to fit a taller root.
 * NextWave shows a tip and starts DoTimer, which switches to the counters via Refresh when five
 * seconds remain. Warnning picks a flash strength from TeamManager.restScore, tweens to it, and
 * Revert fades it back to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_Tower : IPanel {
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    public Panel_Tower() {

    }

    protected override void OnAwake() {
        UI.AddPanel<Panel_Tower>(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mSprites["Icon"].gameObject.SetActive(false);
        mSprites["Bg"].gameObject.SetActive(false);

        // These lists are created by field initializers, which run before OnAwake, so adding to
        // them here is valid.
        needGoUp.Add(mSprites["WarnningTop"]);
        needGoUp.Add(mSprites["Bg"]);
        needGoUp.Add(mLabels["Time"]);

        needGoDown.Add(mSprites["WarnningBtm"]);
    }

    private List<UIWidget> needGoUp = new List<UIWidget>();
    private List<UIWidget> needGoDown = new List<UIWidget>();

    /// <summary>
    /// Runs only when the root's manualHeight exceeds the "h" sprite's height. For example, 720
    /// against 640 gives h = 40, so top widgets move up 40 and bottom widgets down 40. Because "h"
    /// is then set to 720, a later open no longer passes the check and does not shift them again.
    /// </summary>
    private void UIStretch() {
        UIRoot root = NGUITools.FindInParents<UIRoot>(this.gameObject);
        if (root.manualHeight > mSprites["h"].height) {
            float h = (root.manualHeight - mSprites["h"].height) * 0.5f;
            foreach (var needResetPos in needGoUp) {
                Vector3 tmp = needResetPos.transform.localPosition;
                tmp.y += h;
                needResetPos.transform.localPosition = tmp;
            }

            foreach (var needResetPos in needGoDown) {
                Vector3 tmp = needResetPos.transform.localPosition;
                tmp.y -= h;
                needResetPos.transform.localPosition = tmp;
            }

            mSprites["h"].height = root.manualHeight;
        }
    }

    protected override void OnOpen() {
        UIStretch();
    }

    /// <summary>
    /// Decrements once each time at least one second has passed since the last tick. Starting from
    /// 8, the label shows 8, 7, 6, then at 5 it clears Title, shows Bg and Icon and calls Refresh.
    /// It ends blank after 0. A start of 5 or lower never hits the switch at 5, and a start of 0 or
    /// less clears the label at once.
    /// </summary>
    IEnumerator DoTimer(int second) {
        mLabels["Time"].text = second.ToString();

        float lastTime = Time.time;
        while (second > 0) {
            if (Time.time - lastTime >= 1) {
                second--;
                if (second == 5) {
                    mLabels["Title"].text = string.Empty;
                    mSprites["Bg"].gameObject.SetActive(true);
                    mSprites["Icon"].gameObject.SetActive(true);
                    Refresh();
                }
                mLabels["Time"].text = second.ToString();
                lastTime = Time.time;
            }
            yield return new WaitForEndOfFrame();
        }
        mLabels["Time"].text = string.Empty;
    }

    public void Refresh(){
        mSprites["Bg"].gameObject.SetActive(true);
        // Escaped count is TotalScore minus restScore; with TotalScore 20 and restScore 15 the
        // placeholders receive 5 and 20.
        mLabels["Title1"].text = string.Format(TEXT.LABEL("TowerEscCnt"), TeamManager.TotalScore - TeamManager.restScore, TeamManager.TotalScore);
        mLabels["Title2"].text = string.Format(TEXT.LABEL("TowerWaveCnt"), TeamManager.curWave, TeamManager.TotalWave);
    }

    public void NextWave(int second){
        mSprites["Bg"].gameObject.SetActive(true);
        mSprites["Icon"].gameObject.SetActive(false);
        if (TeamManager.curWave == 1) {
            mLabels["Title"].text =  TEXT.LABEL("TowerTip1");
        }else {
            mLabels["Title"].text =  TEXT.LABEL("TowerTip2");
        }
        StartCoroutine(DoTimer(second));
    }

    /// <summary>
    /// 在只剩下特定数量的时候背景需要闪烁两种情况
    /// 怪物还在极限：alpha 1   
    /// 路障接近极限：alpha 0.5
    /// </summary>
    public void Warnning() {
        // With ThresholdMonster 3 and TotalScore 20: restScore 2 gives 1, restScore 10 gives 0.5,
        // and restScore 0 or above 20 gives 0.
        float alpha = 0;
        if (TeamManager.restScore > 0 && TeamManager.restScore <= TeamManager.ThresholdMonster) {
            alpha = 1f;
        } else if (TeamManager.restScore > TeamManager.ThresholdMonster && TeamManager.restScore <= TeamManager.TotalScore) {
            alpha = 0.5f;
        }
        UIWidget tweenTarget = mSprites["WarnningTop"].transform.parent.GetComponent<UIWidget>();

        // Removes any running tween and resets alpha to 0, so each flash starts from a freshly
        // added TweenAlpha instead of continuing an earlier one.
        UnityEngine.Object.DestroyImmediate(tweenTarget.GetComponent<TweenAlpha>());
        tweenTarget.alpha = 0;
        TweenAlpha tAlpha = TweenAlpha.Begin(tweenTarget.gameObject, 0.5f, alpha);
        tAlpha.AddOnFinished(Revert);
    }

    /// <summary>
    /// Fades the same parent widget back to 0 over 0.5 seconds, so a full flash lasts about one
    /// second.
    /// </summary>
    void Revert() {
        UIWidget tweenTarget = mSprites["WarnningTop"].transform.parent.GetComponent<UIWidget>();
        TweenAlpha tAlpha = TweenAlpha.Begin(tweenTarget.gameObject, 0.5f, 0);
    }
}
