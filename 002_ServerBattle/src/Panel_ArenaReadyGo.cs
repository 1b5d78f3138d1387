/*
 * Plays the arena start sequence. Opening the panel plays the start sounds and starts a coroutine
 * chain that turns on the ready-go effect, then calls OnFinish and hides the panel.
 */
using UnityEngine;
using System.Collections;
using Share;

public class Panel_ArenaReadyGo : IPanel
{
    public System.Action OnFinish;

    protected override void OnOpen()
    {
        SOUND.PlaySound("Sound/system/sys_pinch");
        SOUND.PlaySound("Sound/system/readygo");
        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/jjc_chongfeng", 1.6f, false, null, 0.7f));

        StartCoroutine(DoReady());
    }

    private IEnumerator DoReady()
    {
        yield return new WaitForSeconds(0.3f);

        yield return new WaitForSeconds(0.6f);

        // DoReady waits 0.9 s and DoGo waits another 0.8 s, so OnFinish fires about 1.7 s after
        // the panel opens.
        StartCoroutine(DoGo());
    }

    private void OnReadyOver()
    {
        StartCoroutine(DoGo());
    }

    private IEnumerator DoGo()
    {
        transform.Find("Eff_UI_ReadyGO").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        yield return new WaitForSeconds(0.5f);

        OnGoOver();
    }

    private void OnGoOver()
    {
        if (OnFinish != null)
            OnFinish();

        SetVisible(false);
    }
}
