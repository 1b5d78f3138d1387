using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Cooldown sweep of the immune button: Run counts CurValue up from its start by Delta every
/// Interval seconds and shows the rest of the cooldown on the "Sprite_CD" fill; at 1 the sweep
/// ends.
/// </summary>
public class UI_Immune : MonoBehaviour
{
    public float Delta = 0.01f;
    public float CurValue;
    public float Interval = 0.1f;

    UISprite mCD;

    void Awake()
    {
        mCD = transform.Find("Sprite_CD").GetComponent<UISprite>();
        mCD.fillAmount = 0f;
    }

    public void Run()
    {
        StopAllCoroutines();
        StartCoroutine(Sweep());
    }

    IEnumerator Sweep()
    {
        while (CurValue < 1f)
        {
            mCD.fillAmount = 1f - CurValue;
            yield return new WaitForSeconds(Interval);
            CurValue += Delta;
        }
        mCD.fillAmount = 0f;
    }
}
