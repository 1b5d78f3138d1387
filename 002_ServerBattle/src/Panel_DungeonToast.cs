/*
 * A short text message with an optional icon that destroys its own object once its time runs out.
 * OnUpdate adds each frame's deltaTime to mFadeStart and destroys the object when it passes
 * mDuring; ShowToast resets that count and sets the duration. RewardToast_delay waits first, then
 * shows the toast and enables any Animator.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Text;using UnityEngine;
public class Panel_DungeonToast:IPanel{Dictionary<string,UILabel> mLabels;Dictionary<string,UISprite> mSprites;
public int ResourceID;
private float mFadeStart;
private float mDuring;
#region NativeMethods
protected override void OnAwake(){mLabels=UI.GetUIElement<UILabel>(transform);mSprites=UI.GetUIElement<UISprite>(transform);}
protected override void OnUpdate(){if(mFadeStart>mDuring){Destroy(gameObject);return;}mFadeStart+=Time.deltaTime;}
#endregion
public void SetPos(Vector3 pos){transform.position=pos;}
/// <summary>
/// A default Color argument keeps the fixed light tone. The width argument does not affect layout:
/// w is fixed at 600, so BG is 600x55, ABG 604x75, and the icon sits at x = 600/2 - 30 = 270.
/// </summary>
public void ShowToast(string str,float duringTime=1f,float fadeIn=0.2f,float fadeOut=0.1f,int width=400,Color c=new Color(),string iconname=null){mFadeStart=0;mDuring=duringTime;EnableFade(fadeIn,fadeOut);mLabels["Description"].text=str;if(c!=new Color())mLabels["Description"].color=c;else mLabels["Description"].color=new Color(0.901f,0.847f,0.776f);int w=600;mSprites["BG"].SetDimensions(w,55);mSprites["ABG"].SetDimensions(w+4,75);
if(iconname!=null){mSprites["Img"].spriteName=iconname;mSprites["Img"].alpha=1f;mSprites["Img"].transform.localPosition=new Vector3(w/2-30f,7f,0f);}else mSprites["Img"].alpha=0f;
}
public IEnumerator RewardToast_delay(float time, string message, int depth, string soundpath = null, float start_delay = 0.5f, int width = 400)
    {
        // Example: time 2 with start_delay 0.5 waits 2.5 s; ShowToast then resets the count and
        // gives the toast 0.9 s.
        time += start_delay;
        mDuring = time;
        yield return new WaitForSeconds(time);
        if (soundpath != null)
            SOUND.PlaySound(soundpath, false, null, 0.8f);
        ShowToast(message, 0.9f, 0.2f, 0.2f);
        SetVisible(true);
        SetDepth(depth);

        var uiAnimator = GetComponent<Animator>();
        if (uiAnimator != null)
            uiAnimator.enabled = true;
    }
}
