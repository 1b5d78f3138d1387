/*
 * Steps a sprite's fill amount through a timed cycle while playing, so it draws a voice indicator
 * that restarts every FifthTimestamp seconds; stopping leaves the sprite full.
 */
using UnityEngine;

public class AnimVoiceFillAmount : AnimBase
{
    public UISprite Sprite;
    public float FirTimestamp = 0.33f;
    public float SecTimestamp = 0.66f;
    public float ThirdTimestamp = 0.99f;
    public float FourthTimestamp = 1.2f;
    public float FifthTimestamp = 1.4f;

    public float FirFill = 0.25f;
    public float SecFill = 0.67f;
    public float ThirdFill = 1f;
    public float FourthFill = 1f;

	protected override void OnUpdate()
    {
         // Thresholds are tested from the longest to the shortest. With the defaults, 0.5 s in
         // gives 0.25 and 0.8 s gives 0.67. Past 1.4 s the start time resets, and the fill stays
         // unchanged on that frame.
         if( Time.time - mStartTime > FifthTimestamp)
         {
            mStartTime = Time.time;
         }
         else if( Time.time - mStartTime > FourthTimestamp)
         {
            Sprite.fillAmount = FourthFill;
         }
         else if (Time.time - mStartTime > ThirdTimestamp)
         {
             Sprite.fillAmount = ThirdFill;
         }
         else if (Time.time - mStartTime > SecTimestamp)
         {
             Sprite.fillAmount = SecFill;
         }
         else if (Time.time - mStartTime > FirTimestamp)
         {
             Sprite.fillAmount = FirFill;
         }
         else
         {
             Sprite.fillAmount = 0f;
         }
    }

    protected override void OnStop()
    {
        Sprite.fillAmount = 1;
    }

    protected override void OnPlay()
    {
        Sprite.fillAmount = 0f;
    }
}
