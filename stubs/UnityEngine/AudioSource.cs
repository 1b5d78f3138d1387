// Stand-in for the Unity engine: AudioSource. Keeps what plays, how loud and since when (no sound is made); a clip plays for its length unless it loops.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool playing, paused;
        float startTime, pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;

        public bool isPlaying
        {
            get
            {
                if (!playing || paused || clip == null) return false;
                return loop || time < clip.length;
            }
        }

        public float time
        {
            get { return !playing ? 0f : paused ? pausedAt : (Time.time - startTime) * pitch; }
            set { startTime = Time.time - (pitch == 0f ? 0f : value / pitch); pausedAt = value; }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startTime = Time.time;
        }

        public void Stop() { playing = paused = false; }

        public void Pause()
        {
            if (!playing || paused) return;
            pausedAt = time;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            time = pausedAt;
        }

        // A one-shot sound does not change what the source plays.
        public void PlayOneShot(AudioClip clip) { }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
