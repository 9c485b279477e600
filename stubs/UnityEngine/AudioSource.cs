// Stand-in for UnityEngine.AudioSource (Unity can't be had here): no sound is mixed; a source plays
// for its clip's length in real time and stops when it or its object is disabled.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_Clip;

        float m_time;
        bool m_playing;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume { get; set; } = 1f;

        public float spatialBlend { get; set; }

        public float dopplerLevel { get; set; } = 1f;

        public float minDistance { get; set; } = 1f;

        public float maxDistance { get; set; } = 500f;

        public bool isPlaying
        {
            get { return m_playing; }
        }

        public void Play()
        {
            m_time = 0f;
            m_playing = m_Clip != null && isActiveAndEnabled;
        }

        public void Stop()
        {
            m_playing = false;
        }

        internal override void EngineUpdate()
        {
            if (!m_playing)
                return;
            m_time += Time.unscaledDeltaTime;
            if (m_time >= m_Clip.length)
                m_playing = false;
        }

        internal override void OnActiveChanged(bool active)
        {
            if (!active)
                m_playing = false;
        }
    }
}
