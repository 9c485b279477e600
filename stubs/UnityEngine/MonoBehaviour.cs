// Stand-in for UnityEngine.MonoBehaviour (Unity can't be had here): the host's frames call its
// messages by name (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationQuit), run its
// Invokes and its coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        // Fails, as in Unity, on an object that is not active.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }
}
