// Stand-in for UnityEngine.Animator (Unity can't be had here): no state machine. It keeps the triggers
// and floats that scripts set, for the host to read, and forgets them when its object is re-enabled
// or it is rebound, as a real Animator returns to its entry state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField]
        RuntimeAnimatorController m_Controller;
        [SerializeField]
        float m_Speed = 1f;

        readonly HashSet<string> m_triggers = new HashSet<string>();
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        // Host surface: every trigger set, in order, since the object was made.
        public List<string> TriggerHistory { get; } = new List<string>();

        public void SetTrigger(string name)
        {
            m_triggers.Add(name);
            TriggerHistory.Add(name);
        }

        public void ResetTrigger(string name)
        {
            m_triggers.Remove(name);
        }

        // Host surface: whether a trigger is set and not yet reset.
        public bool IsTriggerSet(string name)
        {
            return m_triggers.Contains(name);
        }

        public void SetFloat(string name, float value)
        {
            m_floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return m_floats.TryGetValue(name, out float value) ? value : 0f;
        }

        public void Rebind()
        {
            m_triggers.Clear();
            m_floats.Clear();
        }

        // The state that plays is the controller's first clip.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip[] clips = m_Controller == null ? null : m_Controller.animationClips;
            return new AnimatorStateInfo(clips != null && clips.Length > 0 ? clips[0].length : 0f);
        }

        internal override void OnActiveChanged(bool active)
        {
            if (active)
                Rebind();
        }
    }
}
