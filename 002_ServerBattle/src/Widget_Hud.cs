/*
 * Draws a character's HUD: name, level, an "hp / max" label and two HP gauges. OnInit finds the
 * widgets among its children by name and sets the starting values. OnInvalidate later sets new
 * targets, and OnUpdate, driven each frame by the caller, eases the gauges toward them. The main
 * gauge drops at once but rises smoothly, while the effect gauge eases both ways and only gets its
 * new target half a second later, so after damage it trails behind the main gauge.
 */
using UnityEngine;
using System.Collections;

public class Widget_Hud : MonoBehaviour
{
	UILabel label_hp;
	UILabel lable_lv;
	UILabel lable_name;

	UISprite sprite_hpGauge;
	UISprite sprite_hpEffectGauge;
	UISprite sprite_job;
	UISprite sprite_bg;

	/// <summary>
	/// Current and target fill ratios for the two gauges: the current values are what the sprites
	/// show, and the next values are what OnUpdate eases toward.
	/// </summary>
	float m_curr_gauge_fillAmount;
	float m_curr_effectGauge_fillAmount;
	float m_next_gauge_fillAmount;
	float m_next_effectGauge_fillAmount;

	public void OnInit( string Job, string Name, int Lv, int Hp, int MaxHp, bool IsTarget = false)
	{
		// Matches children by exact GameObject name, so every named child must exist for
		// OnInitValues to write to it.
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
			if( each.name == "Sprite_job" )
				sprite_job = each;
			if( each.name == "Sprite_bg" )
				sprite_bg = each;
		}

		OnInitValues( Job, Name, Lv, Hp, MaxHp, IsTarget);
	}

	public void OnInitValues( string Job, string Name, int Lv, int Hp, int MaxHp, bool IsTarget)
	{
		lable_name.text = Name;
		lable_lv.text = Lv.ToString();
		label_hp.text = Hp.ToString() + " / " + MaxHp.ToString();
		// Fill is Hp over MaxHp as a float; for example, 30 / 120 gives 0.25. All four tracked
		// values start equal, so nothing animates at first.
		float fillAmount = (float)Hp / (float)MaxHp;
		m_curr_gauge_fillAmount = fillAmount;
		m_next_gauge_fillAmount = fillAmount;
		m_curr_effectGauge_fillAmount = fillAmount;
		m_next_effectGauge_fillAmount = fillAmount;
		sprite_hpGauge.fillAmount = fillAmount;
		sprite_hpEffectGauge.fillAmount = fillAmount;
		// For a target HUD the layout is mirrored. Each x position is negated relative to its
		// current value, so a second call with IsTarget set moves the elements back.
		if( IsTarget == true) {
			lable_name.pivot				= UIWidget.Pivot.Right;
			lable_lv.cachedTransform.localPosition			= InversePosition(lable_lv.cachedTransform.localPosition);
			label_hp.cachedTransform.localPosition			= InversePosition(label_hp.cachedTransform.localPosition);
			sprite_hpGauge.cachedTransform.localPosition	= InversePosition(sprite_hpGauge.cachedTransform.localPosition);
			sprite_hpEffectGauge.cachedTransform.localPosition		= InversePosition(sprite_hpEffectGauge.cachedTransform.localPosition);
			sprite_job.cachedTransform.localPosition		= InversePosition(sprite_job.cachedTransform.localPosition);
			sprite_bg.spriteName							= "char_target_mon_bg";

			Flip(sprite_hpGauge.cachedTransform);
			Flip(sprite_hpEffectGauge.cachedTransform);
		}

	}

	void Flip(Transform tr)
	{
		// Sets absolute values rather than multiplying, so repeated calls give the same result.
		// The -1 on x mirrors the gauge, and the 180-degree turn about x flips it vertically.
		tr.localScale    = new Vector3(-1.0f, 1.0f, 1.0f);
		tr.localEulerAngles = new Vector3(180.0f, 0.0f, 0.0f);
	}
	Vector3 InversePosition(Vector3 position)
	{
		position.x = -position.x;
		return position;
	}

	public void OnUpdate()
	{
		// The main gauge passes decreaseLerp false, so an HP drop shows instantly while a rise is
		// eased.
		m_curr_gauge_fillAmount = LerpFillAmount(sprite_hpGauge, m_curr_gauge_fillAmount, m_next_gauge_fillAmount, true, false);
		m_curr_effectGauge_fillAmount = LerpFillAmount(sprite_hpEffectGauge, m_curr_effectGauge_fillAmount, m_next_effectGauge_fillAmount);
	}

	float LerpFillAmount(UISprite lerpTarget, float fromValue, float toValue, bool increaseLerp = true, bool decreaseLerp = true)
	{
		float value = toValue;

		// Eases only in an allowed direction and otherwise snaps to the target. At 60 fps, t = 10
		// * 0.0167 ≈ 0.167, so going from 1.0 toward 0.5 the next value is about 0.917. Mathf.Lerp
		// clamps t to 1, so any frame longer than 0.1 s lands exactly on the target.
		if ((increaseLerp && fromValue < toValue) || (decreaseLerp && fromValue > toValue))
		{
			value = Mathf.Lerp(fromValue, toValue, 10.0f * Time.deltaTime);
		}

		lerpTarget.fillAmount = value;
		return value;
	}

	IEnumerator SetNextEffectGaugeFillAmount( float value)
	{
		// Delays the effect gauge's new target by 0.5 s. Each OnInvalidate starts its own
		// coroutine, so overlapping hits apply their targets in call order.
		yield return new WaitForSeconds(0.5f);
		m_next_effectGauge_fillAmount = value;
	}

	public void OnInvalidate(int Hp, int MaxHp, int Lv)
	{
		lable_lv.text = Lv.ToString();
		m_next_gauge_fillAmount = (float)Hp / (float)MaxHp;
		StartCoroutine( SetNextEffectGaugeFillAmount( m_next_gauge_fillAmount));
		label_hp.text = Hp.ToString() + " / " + MaxHp.ToString();

	}
}
