using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

/// <summary>
/// Music and sound effects. Clips load through ResManager by path ("Sound/..."); music names are
/// files under "Sound/BGM/". Effects play on sources that Process removes once they end; the
/// guide voice has a source of its own, so a new guide line cuts the previous one.
/// </summary>
public static class SOUND
{
    private const string BGM_PATH = "Sound/BGM/";

    private static GameObject m_root = null;
    private static AudioSource m_bgm = null;
    private static AudioSource m_guide = null;
    private static string m_bgmName = string.Empty;
    private static float m_bgmVolume = 1f;
    private static List<AudioSource> m_playing = new List<AudioSource>();

    public static void Init()
    {
        if (m_root != null)
            return;

        m_root = new GameObject("SOUND");
        Object.DontDestroyOnLoad(m_root);
        m_bgm = m_root.AddComponent<AudioSource>();
        m_bgm.loop = true;
        m_guide = m_root.AddComponent<AudioSource>();
    }

    /// <summary>
    /// A new scene starts with the music of its zone, when the zone has one.
    /// </summary>
    public static void InitScene()
    {
        Data zoneData = DataListManager.inst.GetData("Zone", Singleton<MapManager>.inst.zoneID);
        if (zoneData != null)
        {
            string bgm = zoneData.GetString("BGM");
            if (!string.IsNullOrEmpty(bgm))
                PlayBGM(bgm);
        }
    }

    public static void TerminateScene()
    {
        StopAllEffect();
        if (m_guide != null)
            m_guide.Stop();
    }

    public static void Process(float deltaTime)
    {
        for (int i = m_playing.Count - 1; i >= 0; --i)
        {
            AudioSource source = m_playing[i];
            if (source == null)
            {
                m_playing.RemoveAt(i);
            }
            else if (!source.isPlaying && !source.loop)
            {
                m_playing.RemoveAt(i);
                Object.Destroy(source.gameObject);
            }
        }
    }

    public static void PlaySound(string path, bool loop = false, Transform parent = null, float volume = 1f)
    {
        if (!CFG.isEnableSound || string.IsNullOrEmpty(path))
            return;

        PlaySound(LoadClip(path), loop, parent, volume);
    }

    public static void PlaySound(AudioClip clip, bool loop = false, Transform parent = null, float volume = 1f)
    {
        if (!CFG.isEnableSound || clip == null)
            return;

        Init();
        GameObject obj = new GameObject(clip.name);
        obj.transform.parent = parent != null ? parent : m_root.transform;
        obj.transform.localPosition = Vector3.zero;
        AudioSource source = obj.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.Play();
        m_playing.Add(source);
    }

    public static IEnumerator PlaySoundDelay(string path, float delay, bool loop = false, Transform parent = null, float volume = 1f)
    {
        yield return new WaitForSeconds(delay);
        PlaySound(path, loop, parent, volume);
    }

    public static void PlayGuideSound(string path)
    {
        if (!CFG.isEnableSound || string.IsNullOrEmpty(path))
            return;

        AudioClip clip = LoadClip(path);
        if (clip == null)
            return;

        Init();
        m_guide.Stop();
        m_guide.clip = clip;
        m_guide.Play();
    }

    /// <summary>
    /// The name is kept even while music is off, so that turning it on plays the current music.
    /// </summary>
    public static void PlayBGM(string name, float volume = 1f)
    {
        if (string.IsNullOrEmpty(name))
            return;

        Init();
        if (m_bgmName == name && m_bgm.isPlaying)
            return;

        m_bgmName = name;
        m_bgmVolume = volume;
        m_bgm.Stop();
        if (!CFG.isEnableBGM)
            return;

        AudioClip clip = LoadClip(BGM_PATH + name);
        if (clip == null)
            return;

        m_bgm.clip = clip;
        m_bgm.volume = volume;
        m_bgm.Play();
    }

    public static IEnumerator PlayBGMDelay(string name, float delay, float volume = 1f)
    {
        yield return new WaitForSeconds(delay);
        PlayBGM(name, volume);
    }

    /// <summary>
    /// With clear the music is forgotten, so that the next PlayBGM of the same name starts it anew.
    /// </summary>
    public static void StopBGM(bool clear)
    {
        if (m_bgm == null)
            return;

        m_bgm.Stop();
        if (clear)
            m_bgmName = string.Empty;
    }

    public static void PauseBGM()
    {
        if (m_bgm != null)
            m_bgm.Pause();
    }

    public static void ResumeBGM()
    {
        if (m_bgm != null && CFG.isEnableBGM)
            m_bgm.UnPause();
    }

    /// <summary>
    /// Silences the effects and holds the music.
    /// </summary>
    public static void PauseAllSound()
    {
        StopAllEffect();
        PauseBGM();
    }

    public static void CheckBGMOn(bool isOn)
    {
        if (isOn)
        {
            string name = m_bgmName;
            m_bgmName = string.Empty;
            PlayBGM(name, m_bgmVolume);
        }
        else if (m_bgm != null)
        {
            m_bgm.Stop();
        }
    }

    public static bool CheckSoundName(string path)
    {
        return LoadClip(path) != null;
    }

    /// <summary>
    /// An NPC voice in the changed language lies in that language's folder under voice_npc.
    /// </summary>
    public static string CheckLanguage(string path)
    {
        return path.Replace(DEF_LANGUAGE.CHECK_NPCVOICE, "voice_npc/" + DEF_LANGUAGE.LANGUAGE_CANTONESE + "Npc");
    }

    private static AudioClip LoadClip(string path)
    {
        return Singleton<ResManager>.inst.ResLoad(path, typeof(AudioClip)) as AudioClip;
    }

    private static void StopAllEffect()
    {
        foreach (AudioSource source in m_playing)
        {
            if (source != null)
                Object.Destroy(source.gameObject);
        }
        m_playing.Clear();
    }
}
