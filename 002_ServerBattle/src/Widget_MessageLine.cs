using System.Collections;
using UnityEngine;

/// <summary>
/// A one-line message across the screen: it shows (optionally fading in), stays a while and
/// fades out. The delayed form (rewards) also plays a sound, may show an icon, and removes itself
/// when done.
/// </summary>
public class Widget_MessageLine : MonoBehaviour
{
    private const float FadeTime = 0.3f;
    private const float ShowTime = 2f;

    private UILabel mLabel;
    private UISprite mIcon;
    private UIWidget mWidget;
    // Seconds into the current message; negative when nothing is shown.
    private float mElapsed = -1f;
    private float mShowTime = ShowTime;
    private bool mFadeIn;

    public void OnInit()
    {
        mLabel = transform.Find("Label_Message").GetComponent<UILabel>();
        mIcon = transform.Find("Sprite_Icon").GetComponent<UISprite>();
        mWidget = GetComponent<UIWidget>();
        mIcon.enabled = false;
        mLabel.text = string.Empty;
        mWidget.alpha = 0f;
    }

    public void ShowMessage(string message, bool useFadeIn)
    {
        mLabel.text = message;
        mFadeIn = useFadeIn;
        mShowTime = ShowTime;
        mElapsed = 0f;
        mWidget.alpha = useFadeIn ? 0f : 1f;
    }

    /// <summary>Fades the message in, holds it and fades it out.</summary>
    public void Process(float deltaTime)
    {
        if (mElapsed < 0f)
            return;
        mElapsed += deltaTime;
        if (mFadeIn && mElapsed < FadeTime)
            mWidget.alpha = mElapsed / FadeTime;
        else if (mElapsed < mShowTime)
            mWidget.alpha = 1f;
        else if (mElapsed < mShowTime + FadeTime)
            mWidget.alpha = 1f - (mElapsed - mShowTime) / FadeTime;
        else
        {
            mWidget.alpha = 0f;
            mElapsed = -1f;
        }
    }

    public IEnumerator ShowMessage_Delay(float time, string message, float showtime, string soundpath, string ico)
    {
        yield return new WaitForSeconds(time);
        if (!string.IsNullOrEmpty(soundpath))
            SOUND.PlaySound(soundpath);
        if (!string.IsNullOrEmpty(ico))
        {
            mIcon.spriteName = ico;
            mIcon.enabled = true;
        }
        ShowMessage(message, true);
        mShowTime = showtime;
        while (mElapsed >= 0f)
        {
            yield return null;
            Process(Time.deltaTime);
        }
        Destroy(gameObject);
    }
}
