namespace FADE
{
    /// <summary>
    /// Timed fade of a panel. Each step reports its ratio (0 to 1) to the callback given when it
    /// began, once per Process and a last time with 1 when it ends; a step of no length ends at
    /// once.
    /// </summary>
    public class State
    {
        private STEP m_step = STEP.Hide;
        private float m_fadeInTime;
        private float m_fadeOutTime;
        private float m_time;
        private DelegateOnFadeProcess m_onProcess;

        public bool IsFading
        {
            get { return m_step == STEP.FadeIn || m_step == STEP.FadeOut; }
        }

        public void Init(float fadeInTime, float fadeOutTime)
        {
            m_fadeInTime = fadeInTime;
            m_fadeOutTime = fadeOutTime;
        }

        public void BeginFadeIn(DelegateOnFadeProcess onProcess)
        {
            Begin(STEP.FadeIn, onProcess);
        }

        public void BeginFadeOut(DelegateOnFadeProcess onProcess)
        {
            Begin(STEP.FadeOut, onProcess);
        }

        public void Process(float deltaTime)
        {
            if (!IsFading)
                return;

            m_time += deltaTime;
            float duration = m_step == STEP.FadeIn ? m_fadeInTime : m_fadeOutTime;
            Report(duration > 0f ? m_time / duration : 1f);
        }

        private void Begin(STEP step, DelegateOnFadeProcess onProcess)
        {
            m_step = step;
            m_time = 0f;
            m_onProcess = onProcess;

            float duration = step == STEP.FadeIn ? m_fadeInTime : m_fadeOutTime;
            Report(duration > 0f ? 0f : 1f);
        }

        private void Report(float ratio)
        {
            if (ratio >= 1f)
            {
                ratio = 1f;
                m_step = m_step == STEP.FadeIn ? STEP.Show : STEP.Hide;
            }

            if (m_onProcess != null)
                m_onProcess(ratio);
        }
    }
}
