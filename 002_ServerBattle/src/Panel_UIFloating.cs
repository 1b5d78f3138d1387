/*
 * A floating message shown 400 units up that destroys itself once its time runs out. The timing
 * matches a per-frame count against mDuring, reset by ShowToast. Unlike the dungeon toast, the
 * width argument sizes the background here.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Text;using UnityEngine;
public class Panel_UIFloating:IPanel{Dictionary<string,UILabel>mLabels;Dictionary<string,UISprite>mSprites;
public int ResourceID;
private float mFadeStart;
private float mDuring;
#region NativeMethods
protected override void OnAwake(){mLabels=UI.GetUIElement<UILabel>(transform);mSprites=UI.GetUIElement<UISprite>(transform);SetShowPosition(new Vector2(0,400));}
protected override void OnUpdate(){if(mFadeStart>mDuring){Destroy(gameObject);return;}mFadeStart+=Time.deltaTime;}
#endregion
public void SetPos(Vector3 pos){transform.position=pos;}
/// <summary>
/// With the default width 400, BG becomes 400x75 and the icon sits at x = 400/2 - 30 = 170; a
/// default Color keeps the fixed light tone.
/// </summary>
public void ShowToast(string str,float duringTime=1f,float fadeIn=0.2f,float fadeOut=0.1f,int width=400,Color c=new Color(),string iconname=null){mFadeStart=0;mDuring=duringTime;EnableFade(fadeIn,fadeOut);mLabels["Description"].text=str;if(c!=new Color())mLabels["Description"].color=c;else mLabels["Description"].color=new Color(0.901f,0.847f,0.776f);mSprites["BG"].SetDimensions(width,75);if(iconname!=null){mSprites["Img"].spriteName=iconname;mSprites["Img"].alpha=1f;mSprites["Img"].transform.localPosition=new Vector3(width/2f-30f,7f,0f);}else mSprites["Img"].alpha=0f;}
public IEnumerator RewardToast_delay(float time, string message, int depth,string soundpath = null, float start_delay = 0.5f, int width = 400)
    {
        // The start delay is added to the wait, and mDuring covers it before ShowToast sets 0.9 s.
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
