/*
 * Draws the boss or monster target HUD for one Actor_Info: name, level, an "hp/max" label, two HP
 * gauges and an icon. OnInit caches child widgets by name only on its first call, so the widget
 * can be reused for a new target by calling OnInit again. OnInvalidate sets new gauge targets, and
 * OnUpdate, called by the owner each frame, eases both gauges toward them. The effect gauge's
 * target is delayed by 0.1 s.
 */
using UnityEngine;
using System.Collections;
using Share;

public class Widget_Hud_Boss : MonoBehaviour
{
	UILabel label_hp;
	UILabel lable_lv;
	UILabel lable_name;

	UISprite sprite_hpGauge;
	UISprite sprite_hpEffectGauge;
	UISprite sprite_monicon;
    UITexture Texture_monicon;
    private GameObject popList;

	float m_curr_gauge_fillAmount;
	float m_curr_effectGauge_fillAmount;
	float m_next_gauge_fillAmount;
	float m_next_effectGauge_fillAmount;


	/// <summary>
	/// Guards the one-time widget lookup in OnInit, and holds OnUpdate back until that lookup has
	/// happened.
	/// </summary>
	bool isInitialized = false;
	Actor_Info m_target_info;
    public Actor_Info TargetInfo
    {
        get { return m_target_info; }
    }

	public void OnInit(Actor_Info target_info)
	{
		if (!isInitialized) 
		{
			isInitialized = true;

			foreach(var each in GetComponentsInChildren<UILabel>() )
			{
				if(each.name == "Label_name" )
					lable_name = each;
				
				if( each.name == "Label_hp")
					label_hp = each;
				
				if(each.name == "Label_level" )
					lable_lv = each;
			}
			
			foreach (var each in GetComponentsInChildren<UISprite>())
			{
				if( each.name == "Sprite_hpGauge" )
					sprite_hpGauge = each;
				
				if( each.name == "Sprite_hpEffectGauge" )
					sprite_hpEffectGauge = each;
				if( each.name == "Sprite_monicon" )
					sprite_monicon = each;

			}

            foreach (var each in GetComponentsInChildren<UITexture>())
            {
                if (each.name == "Texture_monicon")
                    Texture_monicon = each;

            }
		}


		// The target is replaced on every OnInit call, including calls after the first.
		m_target_info = target_info;

        OnInitValues();
    

	}

	void OnInitValues()
	{
		// 出现进度条预期情报表示
		int Lv		= m_target_info.level;
		int Hp 		= m_target_info.hp;
		// Max HP comes from the actor's nature table under PRO_MAX_HP.
		int MaxHp 	= m_target_info.nature[NatureType.PRO_MAX_HP];

		lable_name.text		= m_target_info.name;
		// Trigger actors show no level text, both here and in OnInvalidate.
		if (m_target_info.IsTrigger) 
		{
			lable_lv.text		= string.Empty;
		}
		else 
		{
			lable_lv.text		= "Lv" + Lv.ToString();
		}

		label_hp.text		= Hp.ToString() + "/" + MaxHp.ToString();
		float fillAmount	= (float)Hp / (float)MaxHp;
		m_curr_gauge_fillAmount				= fillAmount;
		m_next_gauge_fillAmount				= fillAmount;
		m_curr_effectGauge_fillAmount		= fillAmount;
		m_next_effectGauge_fillAmount		= fillAmount;
		sprite_hpGauge.fillAmount			= fillAmount;
		sprite_hpEffectGauge.fillAmount		= fillAmount;

        string color = "hud_target_gage";
        sprite_hpGauge.spriteName = color;

        Texture_monicon.enabled = true;
        // First tries a material loaded by path from the hud icon name. When none comes back, the
        // sprite icon is shown from the actor's atlas instead; otherwise the sprite is hidden.
        Texture_monicon.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/mon/" + m_target_info.hudIcon, typeof(Material)) as Material;
        if (Texture_monicon.material == null)
        {
            sprite_monicon.gameObject.SetActive(true);
            UI.UpdateItemIconSprite(sprite_monicon, m_target_info.atlasName, m_target_info.hudIcon);
        }
        else 
        {
            sprite_monicon.gameObject.SetActive(false);
        }
	}

	public void OnUpdate()
	{
		// Does nothing while the HUD object is inactive or before the first OnInit, because the
		// gauges are not cached until then.
		if (this.gameObject.gameObject.activeSelf && isInitialized) {
			m_curr_gauge_fillAmount = LerpFillAmount (sprite_hpGauge, m_curr_gauge_fillAmount, m_next_gauge_fillAmount);
			m_curr_effectGauge_fillAmount = LerpFillAmount (sprite_hpEffectGauge, m_curr_effectGauge_fillAmount, m_next_effectGauge_fillAmount);
		}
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


	public void OnInvalidate(int Hp, int MaxHp, int Lv)
	{
		// Reads m_target_info, so OnInit must have run before this.
		if (m_target_info.IsTrigger) 
		{
			lable_lv.text		= string.Empty;
		}
		else 
		{
			lable_lv.text		= "Lv" + Lv.ToString();	
		}
		// The gauge target uses the raw Hp, while only the label is clamped. For example, Hp -20
		// of 100 gives a target of -0.2, but the label reads 0/100.
		m_next_gauge_fillAmount = (float)Hp / (float)MaxHp;
		StartCoroutine( SetNextEffectGaugeFillAmount( m_next_gauge_fillAmount));

        Hp = Mathf.Clamp(Hp, 0, MaxHp);
        label_hp.text = Hp.ToString() + "/" + MaxHp.ToString();
	}

}
