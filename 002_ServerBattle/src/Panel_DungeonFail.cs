/*
 * Shows a victory or defeat result screen after a dungeon and sends the leave request when it
 * closes. Init sets m_isWin and the two result textures; OnOpen later reads that flag to pick the
 * effect and sounds, so Init belongs before opening. OnOpen also starts a timer that closes the
 * panel after DelayCloseTime seconds, and a click on the mask reaches the same close handler
 * sooner.
 */
using System.Collections;using UnityEngine;
public class Panel_DungeonFail:IPanel{
public float DelayCloseTime=4f;
UITexture mResImg = null;
UITexture mResWord = null;
Transform mMask;
bool m_isWin = false;
#region CallBack
public void Init(bool isWin){m_isWin=isWin;if(isWin)
    {
        mResImg.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/JJC/jjc_img_victory", typeof(Material)) as Material;
        mResWord.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/JJC/jjc_word_vicotry", typeof(Material)) as Material;
    }
    else
    {
        mResImg.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/JJC/jjc_img_failed", typeof(Material)) as Material;
        mResWord.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/JJC/jjc_word_failed", typeof(Material)) as Material;
    }
}
void OnBackBtnClick(GameObject go){
// Marks the dungeon ended, then requests leaving with CurDungeonInfo's ID when it is set,
// otherwise with CurWLDungeonInfo's ID, both paired with DungeonUid.
PLAYER.SetDungeonEnd();if(PLAYER.CurDungeonInfo!=null){NET.GAME_REQ.Request_DungeonLeave(PLAYER.CurDungeonInfo.ID,PLAYER.DungeonUid);
}else{NET.GAME_REQ.Request_DungeonLeave(PLAYER.CurWLDungeonInfo.ID,PLAYER.DungeonUid);

}SetVisible(false);
}
#endregion
/// <summary>
/// Auto-hunt is turned off and every sound is paused before the result sounds start; the mask is
/// switched on so it can take the closing click.
/// </summary>
protected override void OnOpen(){PLAYER.DisableAutoHuntMode();if(UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt()){PLAYER.ResetAuto(false);}SOUND.PauseAllSound();mMask.gameObject.SetActive(true);StartCoroutine(DelayClose());
if(m_isWin)
{
    UI.AddEffect(transform, "Eff_UI_ShengLi_JieSuan3");
    SOUND.PlaySound("Sound/New_Skill/skl_1015_bomb");
    StartCoroutine(SOUND.PlaySoundDelay("Sound/system/boom_shot",0.1f));
   StartCoroutine( SOUND.PlaySoundDelay("Sound/system/jjc_huanhu",0.3f));
}
else
{
    UI.AddEffect(transform,"Eff_UI_ShiBai3");
    SOUND.PlaySound("Sound/New_Skill/skl_1015_bomb");
    StartCoroutine(SOUND.PlaySoundDelay("Sound/system/boom_shot", 0.1f));
    StartCoroutine(SOUND.PlaySoundDelay("Sound/system/jjc_xusheng", 0.3f));
}
}
#region NativeMethods
protected override void OnAwake(){UI.AddPanel<Panel_DungeonFail>(this);gameObject.SetActive(true);mResImg = transform.FindChild("ResImg").GetComponent<UITexture>();
// The object is switched off again after wiring, so the panel stays hidden until it is shown.
mResWord = transform.FindChild("ResWord").GetComponent<UITexture>();mMask=transform.FindChild("Sprite_Mask");UIEventListener.Get(mMask.gameObject).onClick=OnBackBtnClick;gameObject.SetActive(false);}
#endregion
/// <summary>
/// With the default 4 s, the panel closes itself four seconds after opening, through the same path
/// as a click but with a null sender.
/// </summary>
IEnumerator DelayClose(){yield return new WaitForSeconds(DelayCloseTime);OnBackBtnClick(null);
}
}
