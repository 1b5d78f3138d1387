/*
 * Draws the HP HUD of a PVP actor given as Actor_Info: name, level, an "hp / max" label, two HP
 * gauges and a job texture. OnInit stores the actor, looks up the child widgets by name only the
 * first time, and then fills in the values. OnInvalidate sets new gauge targets, and OnUpdate,
 * called each frame by the owner, eases both gauges toward them, with the effect gauge's target
 * arriving 0.1 s later.
 */
using UnityEngine;
using System.Collections;
using Share;

public class Widget_Hud_PVP : MonoBehaviour
{
	UILabel label_hp;
	UILabel lable_name;
	UILabel label_lv;

	UISprite sprite_hpGauge;
	UISprite sprite_hpEffectGauge;
	UISprite sprite_hgEnd;
	UITexture mJobTexture;

	float m_curr_gauge_fillAmount;
	float m_curr_effectGauge_fillAmount;
	float m_next_gauge_fillAmount;
	float m_next_effectGauge_fillAmount;
	
	
	bool isInitialized = false;
	Actor_Info mActor;

	/// <summary>
	/// Setting HudActor only swaps the stored actor; nothing is redrawn until OnInit runs.
	/// </summary>
	public Actor_Info HudActor
	{
		get{ return mActor; }
		set{ mActor = value; }
	}

	public void OnInit(Actor_Info target_info)
	{
		mActor = target_info;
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
					label_lv = each;
			}
			
			foreach (var each in GetComponentsInChildren<UISprite>())
			{
				if( each.name == "Sprite_hpGauge" )
					sprite_hpGauge = each;

				if( each.name == "Sprite_hgEnd" )
					sprite_hgEnd = each;
				
				if( each.name == "Sprite_hpEffectGauge" )
					sprite_hpEffectGauge = each;
			}

			// The child named Sprite_job carries a UITexture rather than a UISprite, so it is
			// fetched directly instead of in the sprite loop.
			mJobTexture = transform.FindChild("Sprite_job").GetComponent<UITexture>();

		}


		OnInitValues();
	}

	void OnInitValues()
	{
		// 出现进度条预期情报表示
		int Hp 		= mActor.hp;
		int MaxHp 	= mActor.nature[NatureType.PRO_MAX_HP];
		lable_name.text		= mActor.name;
		label_hp.text		= Hp.ToString() + " / " + MaxHp.ToString();
		float fillAmount	= (float)Hp / (float)MaxHp;
		m_curr_gauge_fillAmount				= fillAmount;
		m_next_gauge_fillAmount				= fillAmount;
		m_curr_effectGauge_fillAmount		= fillAmount;
		m_next_effectGauge_fillAmount		= fillAmount;
		sprite_hpGauge.fillAmount			= fillAmount;
		sprite_hpEffectGauge.fillAmount		= fillAmount;

		label_lv.text						= "Lv" + mActor.level;
		// The job icon is a material loaded by path from the actor's hud icon name; if nothing
		// loads as a Material, the texture's material becomes null.
		mJobTexture.material                = Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/pc/" + mActor.hudIcon, typeof(Material)) as Material;

	}
	
	public void OnUpdate()
	{
		// Skipped until OnInit has cached the gauges, and while the object is inactive.
		if(gameObject.activeSelf && isInitialized)
		{
			m_curr_gauge_fillAmount = LerpFillAmount(sprite_hpGauge, m_curr_gauge_fillAmount, m_next_gauge_fillAmount);
			m_curr_effectGauge_fillAmount = LerpFillAmount(sprite_hpEffectGauge, m_curr_effectGauge_fillAmount, m_next_effectGauge_fillAmount);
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
	
	/// <summary>
	/// Hp 50 of 200 gives a gauge target of 0.25. The clamp below keeps only the label within
	/// 0..MaxHp and does not change the ratio already sent to the gauges.
	/// </summary>
	public void OnInvalidate(int Hp, int MaxHp)
	{
		m_next_gauge_fillAmount = (float)Hp / (float)MaxHp;
		StartCoroutine( SetNextEffectGaugeFillAmount( m_next_gauge_fillAmount));
		Hp = Mathf.Clamp(Hp, 0, MaxHp);
		label_hp.text = Hp.ToString() + " / " + MaxHp.ToString();
		
	}
}
