/*
 * Shows the arena win or loss screen, then sends the player back to the arena or to the main city.
 * Init sets the outcome and the return target, so it must run before the panel opens. OnOpen
 * resets the time scale, plays the matching effect and sounds, and starts DelayClose. A click on
 * the mask and the DelayClose timeout both end in OnBackBtnClick. That method stops the timer,
 * restores the camera and UI, and requests leaving the dungeon.
 */
using UnityEngine;
using System.Collections;
using Share;
using static NET;

public class Panel_ArenaResult : IPanel
{
    private UITexture mResImg;
    private UITexture mResWord;
    private Transform mMask;
    private bool m_isWin;

    /// <summary>
    /// Total seconds from opening to the automatic leave. DelayClose first waits 2.5 s and then
    /// DelayCloseTime - 2.5 s, so the default 8 gives a second wait of 5.5 s.
    /// </summary>
    public float DelayCloseTime = 8f;

    /* 返回主城还是竞技场 */
    bool mBackToArena = true;

    private Transform reward;

    /// <summary>
    /// Auto hunt is turned off first. The mask and its collider are then enabled here, so the
    /// screen can be clicked at once; DelayClose enables the collider again later.
    /// </summary>
    public void Init(bool isWin,bool backToArena=true)
    {
        PLAYER.DisableAutoHuntMode();
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto(false);
        }
        mMask.gameObject.SetActive(true);
        mMask.GetComponent<BoxCollider>().enabled = true;
		
        mBackToArena = backToArena;
        m_isWin = isWin;
        if (isWin)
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

    /// <summary>
    /// Shows the reward row. id1 and id2 only choose the coin icons; the label text fixes count1 as
    /// arena coins and count2 as gold, whatever the ids are.
    /// </summary>
    public void SetReward(int id1, int count1, int id2, int count2)
    {
        reward.gameObject.SetActive(true);
        UISprite spriteReward1 = reward.Find("Sprite_Reward1").GetComponent<UISprite>();
        UILabel labelReward1 = reward.Find("Label_Reward1").GetComponent<UILabel>();

        UISprite spriteReward2 = reward.Find("Sprite_Reward2").GetComponent<UISprite>();
        UILabel labelReward2 = reward.Find("Label_Reward2").GetComponent<UILabel>();

        spriteReward1.spriteName = Coin.QueryCoinIcon(id1);
        spriteReward2.spriteName = Coin.QueryCoinIcon(id2);
        labelReward1.text = "競技幣：" + count1.ToString();
        labelReward2.text = "金幣：" + count2.ToString();
    }

    /// <summary>
    /// go is not read, so DelayClose can call this with null. A time scale other than 1 is reset to
    /// 1, and fixedDeltaTime stays at 0.03 times the scale.
    /// </summary>
    private void OnBackBtnClick(GameObject go)
    {
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.03f * Time.timeScale;
        }

        // Stopping the named timer means a click before the timeout does not lead to this method
        // running a second time.
        StopCoroutine("DelayClose");

        JJCManager.inst.isJJC = false;

        //停止播放普通攻击音效
        if (PLAYER.CurrentActor)
        {
            PLAYER.CurrentActor.SetTarget();
        }

        SOUND.PauseAllSound();

        //把裝飾還原
        MapManager.inst.RecoverMeshCollider();

        /* 返回的是竞技场 */
        if (mBackToArena)
        {
            ZooGameCamera.inst.MoveMainCamera(false);
            UI.RecoverAll();

            PLAYER.IsFromArena = true;

            // 離開副本,之后由结果包自动打开竞技场界面
            GAME_REQ.Request_DungeonLeave(PLAYER.CurDungeonInfo.ID, PLAYER.DungeonUid);

            PLAYER.DisableAutoHuntMode();
            if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
            {
                PLAYER.ResetAuto(false);
            }
        }
        else//返回主城
        {
            // Hides the PVP panels and this panel before RecoverAll. The friend panels are then
            // removed from the visible list.
            UI.HidePanel<Panel_PVP>();
            UI.HidePanel<Panel_PVPSkillSlot>();
            UI.HidePanel<Panel_ArenaResult>();
            UI.RecoverAll();

            Panel_ChatAbove abov = UI.GetPanel<Panel_ChatAbove>();
            if (abov.IsVisible())
                abov.transform.localPosition = abov.ShowPosition;
            UI.HidePanel<Panel_FriendsInfo>();
            UI.GetPanel<Panel_PlayerInfoSimple>().SetResourceEnable(true);

            UI.RemoveVisiblePanel(UI.GetPanel<Panel_Friends>());
            UI.RemoveVisiblePanel(UI.GetPanel<Panel_FriendsInfo>());

            //找回镜头
            if (PLAYER.CurrentActor)
                ZooGameCamera.inst.Init(PLAYER.CurrentActor.transform, ZooGameCamera.CameraMode.Default);
            ZooGameCamera.inst.MoveMainCamera(false);

            // 離開副本
            GAME_REQ.Request_DungeonLeave(PLAYER.CurDungeonInfo.ID, PLAYER.DungeonUid);

            PLAYER.DisableAutoHuntMode();
            if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
            {
                PLAYER.ResetAuto(false);
            }
        }
    }

    /// <summary>
    /// Runs after Init, because m_isWin picks the effect. Both outcomes play the same bomb and shot
    /// sounds; only the effect and the 0.3 s delayed sound differ.
    /// </summary>
    protected override void OnOpen()
    {
        PLAYER.DisableJoystick(false);

        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.03f * Time.timeScale;

        SOUND.PauseAllSound();

        // Started by name so that OnBackBtnClick can stop it with StopCoroutine(string).
        StartCoroutine("DelayClose");

        if (m_isWin)
        {
            UI.AddEffect(transform, "Eff_UI_ShengLi_JieSuan", string.Empty);
            SOUND.PlaySound("Sound/New_Skill/skl_1015_bomb");
            StartCoroutine(SOUND.PlaySoundDelay("Sound/system/boom_shot", 0.1f));
            StartCoroutine(SOUND.PlaySoundDelay("Sound/system/jjc_huanhu", 0.3f));
            
        }
        else
        {
            UI.AddEffect(transform, "Eff_UI_ShiBai", string.Empty);
            SOUND.PlaySound("Sound/New_Skill/skl_1015_bomb");
            StartCoroutine(SOUND.PlaySoundDelay("Sound/system/boom_shot", 0.1f));
            StartCoroutine(SOUND.PlaySoundDelay("Sound/system/jjc_xusheng", 0.3f));

        }
    }

    /// <summary>
    /// Registers the panel and caches its child nodes. The reward row stays hidden until SetReward
    /// is called, and a click on the mask runs OnBackBtnClick.
    /// </summary>
    protected override void OnAwake()
    {

        PLAYER.DisableAutoHuntMode();
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto(false);
        }

        UI.AddPanel<Panel_ArenaResult>(this);
        mResImg = this.transform.FindChild("ResImg").GetComponent<UITexture>();
        mResWord = this.transform.FindChild("ResWord").GetComponent<UITexture>();
        mMask = this.transform.FindChild("Sprite_Mask");

        reward = transform.Find("reward");
        reward.gameObject.SetActive(false);

        UIEventListener.Get(mMask.gameObject).onClick = OnBackBtnClick;
    }

    /// <summary>
    /// 2.5秒后显示透明遮罩
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(2.5f);
        mMask.GetComponent<BoxCollider>().enabled = true;
		
        // With DelayCloseTime 8 this waits 5.5 s, so the leave happens 8 s after opening unless a
        // click stopped the coroutine first.
        yield return new WaitForSeconds(DelayCloseTime - 2.5f);

        OnBackBtnClick(null);
    }
}
