/*
 * Same handler list as Signal<T>, for handlers that take two arguments, which are passed through
 * unchanged.
 */
using System;
using System.Collections.Generic;

namespace VelvaLia.Signals.Impl
{
    /// <summary>
    /// A signal with two arguments; dispatches as Signal does.
    /// </summary>
    public class Signal<T1, T2>
    {
        private List<Action<T1, T2>> m_handlers = new List<Action<T1, T2>>();

        public void Add(Action<T1, T2> handler)
        {
            // Duplicates are kept; each copy runs on every dispatch, and one Remove takes away
            // only one copy.
            m_handlers.Add(handler);
        }

        public void Remove(Action<T1, T2> handler)
        {
            m_handlers.Remove(handler);
        }

        public void Dispatch(T1 arg1, T2 arg2)
        {
            foreach (Action<T1, T2> handler in m_handlers.ToArray())
            {
                // An exception from a handler ends the loop, so later handlers miss that dispatch.
                handler(arg1, arg2);
            }
        }
    }
}
