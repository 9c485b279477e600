/*
 * Holds Action<T> handlers in subscription order and calls each with the dispatched argument.
 */
using System;
using System.Collections.Generic;

namespace VelvaLia.Signals.Impl
{
    /// <summary>
    /// A signal with one argument; dispatches as Signal does.
    /// </summary>
    public class Signal<T>
    {
        private List<Action<T>> m_handlers = new List<Action<T>>();

        public void Add(Action<T> handler)
        {
            // Duplicates are kept, so a handler added twice runs twice per dispatch.
            m_handlers.Add(handler);
        }

        public void Remove(Action<T> handler)
        {
            // Removes one occurrence, the first equal delegate.
            m_handlers.Remove(handler);
        }

        public void Dispatch(T arg)
        {
            foreach (Action<T> handler in m_handlers.ToArray())
            {
                handler(arg);
            }
        }
    }
}
