/*
 * Drives the local player's own HUD: name, level, combat power, VIP level, HP gauges, experience
 * bar, face icon, and the captain and event markers. Awake finds the experience bar. OnInit finds
 * the other widgets by name, wires clicks on the face icon and the VIP label, and fills in the
 * starting values. OnInvalidate and OnInvalidateExp then refresh from new stats and PLAYER data,
 * while OnUpdate, called each frame by the owner, eases both HP gauges toward their targets.
 */
using UnityEngine;
using System.Collections;

public class Widget_Hud_Player : MonoBehaviour
{
	UILabel label_hp;
	UILabel lable_lv;
    UILabel lable_power;
	UILabel lable_name;
    UILabel label_VIP;

	UISprite sprite_hpGauge;
	UISprite sprite_hpEffectGauge;
    UISprite sprite_event;
    UISprite sprite_Captain;
    UITexture Texture_job;
    UISprite spriteExp;
    /// <summary>
    /// The custom spot sits 5.4 units lower than the default. It is paired with the 112x112 custom
    /// icon, while the default spot is paired with the 128x128 default icon.
    /// </summary>
    private Vector3 customIconPos = new Vector3(-91.2f, 1f, 0);     //自定义头像坐标
    private Vector3 defaultIconPos = new Vector3(-91.2f, 6.4f, 0);  //默认头像坐标

	float m_curr_gauge_fillAmount;
	float m_curr_effectGauge_fillAmount;
	float m_next_gauge_fillAmount;
	float m_next_effectGauge_fillAmount;

    /// <summary>
    /// Static, so every instance shares one callback slot; SetActionItem runs its Done callback
    /// when one is set.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();   

    void Awake()
    {
        // Runs before OnInit, so the exp bar is found independently of the other widget lookups.
        spriteExp = transform.Find("exp_bg/Sprite_exp_bar").GetComponent<UISprite>();
    }


	public void OnInit( string Job, string Name, int Lv, int Hp, int MaxHp , int power)
	{
		foreach(var each in GetComponentsInChildren<UILabel>() )
		{
			if(each.name == "Label_name" )
				lable_name = each;

			if( each.name == "Label_hp")
				label_hp = each;

			if(each.name == "Label_level" )
				lable_lv = each;

            if (each.name == "Label_power")
                lable_power = each;

            if (each.name == "Label_VIP")
                label_VIP = each;
		}

		foreach (var each in GetComponentsInChildren<UISprite>())
		{
			if( each.name == "Sprite_hpGauge" )
				sprite_hpGauge = each;

			if( each.name == "Sprite_hpEffectGauge" )
				sprite_hpEffectGauge = each;

            if (each.name == "Sprite_event")
                sprite_event = each;

            if (each.name == "Sprite_Captain")
            {
                sprite_Captain = each;
                // The captain marker starts hidden until ShowCaptain turns it on.
                sprite_Captain.enabled = false;
            }
		}

        Texture_job = transform.FindChild("Texture_job").GetComponent<UITexture>();
        // Assigning onClick replaces any earlier handler, so repeated OnInit calls do not stack
        // clicks.
        UIEventListener.Get(Texture_job.gameObject).onClick = SetActionItem;
        UIEventListener.Get(label_VIP.gameObject).onClick = OpenVip;

		OnInitValues( Job, Name, Lv, Hp, MaxHp, power );
        // && binds tighter than ||, so the marker is hidden when a dungeon mode is active, or on
        // any map with a PVP type regardless of the first two checks.
        if (sprite_event.gameObject != null && PLAYER.DungeonResMode != PLAYER.DungeonMode.None || Singleton<MapManager>.inst.PVPType != Util.PVPType.None)
        {
            sprite_event.enabled = false;
        }
	}

    private void OpenVip(GameObject go) {
        var panel = UI.GetPanel<Panel_VIP>();
        panel.SetVisible(true);
        panel.OnPowerClick(null);
    }

    public void ShowCaptain(bool isVisible) {
        sprite_Captain.enabled = isVisible;
    }

    private void SetActionItem(GameObject go) {
        // Acts only when verification check 73 passes for the current actor and the arena panel is
        // not visible. It then fires the shared guide callback, plays the click sound and toggles
        // the simple player info panel.
        if(Util.Verification.Verify(73, PLAYER.CurrentActor) && !UI.GetPanel<Panel_Arena>().IsVisible())
        {
            if (GuideDoneList.Done != null) GuideDoneList.Done();
            SOUND.PlaySound(SOUND_PATH.BtnClick2);
            UI.GetPanel<Panel_PlayerInfoSimple>().ActionToggleClick();
        }
        
    }

    public void SetClickEnable(bool enable) {
        if (enable) {
            UIEventListener.Get(Texture_job.gameObject).onClick = SetActionItem;
        } else {
            // Clearing onClick removes SetActionItem; passing true attaches it again.
            UIEventListener.Get(Texture_job.gameObject).onClick = null;
        }        
    }

    public void SetEvent(bool flag) {
        // Shows the event marker only when flag is set and the same conditions as a click hold,
        // and also the player is in no dungeon mode and not on a PVP map.
        if (flag &&Util.Verification.Verify(73, PLAYER.CurrentActor) && !UI.GetPanel<Panel_Arena>().IsVisible() && !PLAYER.IsInDungeonMode() && !Singleton<MapManager>.inst.InPVPMap()) {
            sprite_event.enabled = true;
        } else {
            sprite_event.enabled = false;
        }
    }

    public void OnUpdateName(string name) {
        lable_name.text = name;
    }



    public void OnInitValues(string hudIcon, string Name, int Lv, int Hp, int MaxHp, int power)
	{
		lable_name.text = Name;
		lable_lv.text = "Lv" + Lv.ToString();
		label_hp.text = Hp.ToString() + "/" + MaxHp.ToString();
        lable_power.text = TEXT.LABEL("Combat") + power.ToString();
		float fillAmount = (float)Hp / (float)MaxHp;
		m_curr_gauge_fillAmount = fillAmount;
		m_next_gauge_fillAmount = fillAmount;
		m_curr_effectGauge_fillAmount = fillAmount;
		m_next_effectGauge_fillAmount = fillAmount;
		sprite_hpGauge.fillAmount = fillAmount;
		sprite_hpEffectGauge.fillAmount = fillAmount;
        // With no face URL, the default icon is placed at 128x128 in the default spot; with one,
        // it is 112x112 in the custom spot. ChangeIconManager then puts the image into
        // Texture_job.
        if (string.IsNullOrEmpty(PLAYER.faceUrl))
        {
            Texture_job.transform.localPosition = defaultIconPos;
            Texture_job.SetDimensions(128, 128);
        }
        else 
        {
            Texture_job.transform.localPosition = customIconPos;
            Texture_job.SetDimensions(112, 112);
        }
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(Texture_job, PLAYER.faceUrl, hudIcon);
	}

	public void OnUpdate()
	{
		// Unlike the target HUD, both gauges here ease in both directions.
		m_curr_gauge_fillAmount = LerpFillAmount(sprite_hpGauge, m_curr_gauge_fillAmount, m_next_gauge_fillAmount);
		m_curr_effectGauge_fillAmount = LerpFillAmount(sprite_hpEffectGauge, m_curr_effectGauge_fillAmount, m_next_effectGauge_fillAmount);
	}

    public void OnInitHud(string hudIcon, bool isNewIcon) {
        if (string.IsNullOrEmpty(PLAYER.faceUrl))
        {
            Texture_job.transform.localPosition = defaultIconPos;
            Texture_job.SetDimensions(128, 128);
        }
        else
        {
            Texture_job.transform.localPosition = customIconPos;
            Texture_job.SetDimensions(112, 112);
        }
        // Uses the same layout choice as OnInitValues, and also passes isNewIcon to the icon
        // manager.
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(Texture_job, PLAYER.faceUrl, hudIcon, null, isNewIcon);
    }

	float LerpFillAmount(UISprite lerpTarget, float fromValue, float toValue, bool increaseLerp = true, bool decreaseLerp = true)
	{
		float value = toValue;

		if ((increaseLerp && fromValue < toValue) || (decreaseLerp && fromValue > toValue))
		{
			value = Mathf.Lerp(fromValue, toValue, 12.0f * Time.deltaTime);
		}

		lerpTarget.fillAmount = value;
		return value;
	}

	IEnumerator SetNextEffectGaugeFillAmount( float value)
	{
		yield return new WaitForSeconds(0.1f);
		m_next_effectGauge_fillAmount = value;
	}

    public void OnInvalidate(int Hp, int MaxHp, int Lv, int VIPLevel)
	{
		lable_lv.text = "Lv" + Lv.ToString();
		m_next_gauge_fillAmount = (float)Hp / (float)MaxHp;
        // StartCoroutine cannot run on an inactive GameObject. While the HUD is hidden, the effect
        // gauge keeps its old target and only the main gauge target changes.
        if (gameObject.activeSelf)
        {
            StartCoroutine(SetNextEffectGaugeFillAmount(m_next_gauge_fillAmount));
        }
		label_hp.text = Hp.ToString() + "/" + MaxHp.ToString();
        label_VIP.text = "V" + VIPLevel.ToString();
        // Power is read from PLAYER.Power rather than passed in as a parameter.
        lable_power.text = TEXT.LABEL("Combat") + PLAYER.Power;
	}

    /// <summary>
    /// 经验变化时刷新
    /// </summary>
    public void OnInvalidateExp() {
        float Exp = 0;
        if (PLAYER.CurrentActorInfo == null) return;
        if (PLAYER.Currrencise.ContainKey(CurrenciesType.Exp)) {
            // Fills by the fraction of the current level's range: with exp 1500, exp_min 1000 and
            // exp_max 2000, the bar fills to 0.5. When there is no Exp currency, the bar is left
            // unchanged.
            Exp = (float)(PLAYER.Currrencise[CurrenciesType.Exp] - PLAYER.exp_min) / (float)(PLAYER.exp_max - PLAYER.exp_min);
            spriteExp.fillAmount = Exp;
        }
    }
}
