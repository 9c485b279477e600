using System;
using System.Collections.Generic;

namespace VelvaLia.Signals.Impl
{
    /// <summary>
    /// A signal without arguments: the handlers subscribed to it, called in the order they came.
    /// </summary>
    public class Signal
    {
        private List<Action> m_handlers = new List<Action>();

        public void Add(Action handler)
        {
            m_handlers.Add(handler);
        }

        public void Remove(Action handler)
        {
            m_handlers.Remove(handler);
        }

        /// <summary>
        /// Calls the handlers subscribed now; one that unsubscribes during the call changes only
        /// later dispatches.
        /// </summary>
        public void Dispatch()
        {
            foreach (Action handler in m_handlers.ToArray())
            {
                handler();
            }
        }
    }
}
