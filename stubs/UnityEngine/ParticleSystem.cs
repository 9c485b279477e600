// Stand-in for UnityEngine.ParticleSystem (Unity can't be had here): no particles are drawn; a system
// plays for its duration in scaled time.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField]
        float m_Duration = 5f;
        [SerializeField]
        float m_StartSpeed = 5f;
        [SerializeField]
        float m_StartLifetime = 5f;

        float m_time;
        bool m_playing;

        public float duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        public float startSpeed
        {
            get { return m_StartSpeed; }
            set { m_StartSpeed = value; }
        }

        public float startLifetime
        {
            get { return m_StartLifetime; }
            set { m_StartLifetime = value; }
        }

        public bool isPlaying
        {
            get { return m_playing; }
        }

        /// <summary>
        /// Unlike Unity, this Play starts no child systems, and EngineUpdate ends play at the
        /// duration, ignoring looping and particle lifetimes.
        /// </summary>
        public void Play()
        {
            m_time = 0f;
            m_playing = gameObject.activeInHierarchy;
        }

        internal override void EngineUpdate()
        {
            if (!m_playing)
                return;
            m_time += Time.deltaTime;
            if (m_time >= m_Duration)
                m_playing = false;
        }

        internal override void OnActiveChanged(bool active)
        {
            if (!active)
                m_playing = false;
        }
    }
}
