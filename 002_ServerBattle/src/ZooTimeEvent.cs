/*
 * Once firedTime seconds of game time pass after enabling or the last Init call, deactivates the
 * GameObject if autoSetActiveFalse is set; otherwise does nothing.
 */
using UnityEngine;

public class ZooTimeEvent : MonoBehaviour
{
	/// <summary>
	/// 延迟mydisable时间后触发
	/// </summary>
	public float firedTime;

	/// <summary>
	/// 延迟时是否设gameObject.SetActive(false)
	/// </summary>
	public bool autoSetActiveFalse;

	float startTime;

	public void Init()
	{
		startTime = Time.time;
	}

	void OnEnable()
	{
		Init ();
	}

	void Update()
	{
		if( Time.time - startTime > firedTime )
		{
			if( autoSetActiveFalse )
				gameObject.SetActive(false);
		}

	}
}
