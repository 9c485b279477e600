// Stand-in for UnityEngine.Coroutine (Unity can't be had here): a running coroutine, stepped by the
// host's frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Other
        }

        internal readonly MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal Wait m_wait;
        internal float m_resumeAt;
        internal int m_yieldFrame;
        internal Coroutine m_waitingOn;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        // Runs the routine up to its next yield, stepping into nested routines.
        internal void Advance()
        {
            while (!m_done)
            {
                IEnumerator top = m_stack.Peek();
                // An exception thrown by the routine leaves Advance and the engine step that
                // called it, unlike Unity, which logs it and ends only that coroutine.
                if (!top.MoveNext())
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0)
                        m_done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_yieldFrame = Engine.s_frameCount;
                m_waitingOn = current as Coroutine;
                if (current is WaitForSeconds seconds)
                {
                    m_wait = Wait.Seconds;
                    m_resumeAt = Time.time + seconds.m_Seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    m_wait = Wait.EndOfFrame;
                }
                else
                {
                    m_wait = m_waitingOn != null ? Wait.Other : Wait.NextFrame;
                }
                return;
            }
        }

        internal bool IsDue(bool endOfFrame)
        {
            if (m_done)
                return false;
            switch (m_wait)
            {
                case Wait.EndOfFrame:
                    return endOfFrame;
                case Wait.Seconds:
                    return !endOfFrame && m_yieldFrame < Engine.s_frameCount && Time.time >= m_resumeAt;
                case Wait.Other:
                    return !endOfFrame && m_waitingOn.m_done;
                default:
                    return !endOfFrame && m_yieldFrame < Engine.s_frameCount;
            }
        }
    }
}
