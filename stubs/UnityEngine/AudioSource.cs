// Stand-in for the Unity engine: AudioSource. Keeps what plays, how loud and since when (no sound is made); a clip plays for its length unless it loops.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool playing, paused;
        float startTime, pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!playing || paused || clip == null) return false;
                return loop || Time.time - startTime < clip.length;
            }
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
            pausedAt = Time.time - startTime;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startTime = Time.time - pausedAt;
        }
    }
}
