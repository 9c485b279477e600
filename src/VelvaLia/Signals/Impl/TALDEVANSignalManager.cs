/*
 * Maps names to signals of zero, one or two arguments, stored as object in one dictionary, and
 * routes subscribe, unsubscribe and emit calls to them. Each call fetches the entry through
 * GetSignal, which casts it to the exact Signal type that the call's arity and type arguments
 * imply, so a name must be registered with AddSignal before handlers can join it. Signals are held
 * by reference: the Signal object passed to AddSignal is the one that later dispatches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLia.Signals.Api;

namespace VelvaLia.Signals.Impl
{
    /// <summary>
    /// Holds the registered signals by name. Subscribing, unsubscribing or emitting under a name that
    /// is not registered, or with a handler of another arity than the signal's, changes nothing.
    /// </summary>
    public class TALDEVANSignalManager : MonoBehaviour, IESPSignalManager
    {
        /// <summary>
        /// One name holds one signal of whatever arity; the values are Signal, Signal&lt;T&gt; or
        /// Signal&lt;T1, T2&gt;.
        /// </summary>
        private Dictionary<string, object> m_signals = new Dictionary<string, object>();

        public void AddSignal(string signalName, Signal signal)
        {
            // The indexer replaces any signal already under the name, even one of another arity,
            // and this manager no longer reaches the old signal's handlers.
            m_signals[signalName] = signal;
        }

        public void AddSignal<T>(string signalName, Signal<T> signal)
        {
            m_signals[signalName] = signal;
        }

        public void AddSignal<T1, T2>(string signalName, Signal<T1, T2> signal)
        {
            m_signals[signalName] = signal;
        }

        public void SubscribeToSignal(string signalName, Action handler)
        {
            Signal signal = GetSignal<Signal>(signalName);
            if (signal != null)
            {
                signal.Add(handler);
            }
        }

        public void SubscribeToSignal<T>(string signalName, Action<T> handler)
        {
            // Type arguments must match the registered signal exactly: a Signal<int> is not found
            // by SubscribeToSignal<object>, since classes are not variant, and the handler is then
            // not added.
            Signal<T> signal = GetSignal<Signal<T>>(signalName);
            if (signal != null)
            {
                signal.Add(handler);
            }
        }

        public void SubscribeToSignal<T1, T2>(string signalName, Action<T1, T2> handler)
        {
            Signal<T1, T2> signal = GetSignal<Signal<T1, T2>>(signalName);
            if (signal != null)
            {
                signal.Add(handler);
            }
        }

        public void UnsubscribeToSignal(string signalName, Action handler)
        {
            Signal signal = GetSignal<Signal>(signalName);
            if (signal != null)
            {
                signal.Remove(handler);
            }
        }

        public void UnsubscribeToSignal<T>(string signalName, Action<T> handler)
        {
            Signal<T> signal = GetSignal<Signal<T>>(signalName);
            if (signal != null)
            {
                signal.Remove(handler);
            }
        }

        public void UnsubscribeToSignal<T1, T2>(string signalName, Action<T1, T2> handler)
        {
            Signal<T1, T2> signal = GetSignal<Signal<T1, T2>>(signalName);
            if (signal != null)
            {
                signal.Remove(handler);
            }
        }

        /// <summary>
        /// The one member IESPSignalManager requires; it reaches only signals without arguments.
        /// </summary>
        public void EmitSignal(string signalName)
        {
            Signal signal = GetSignal<Signal>(signalName);
            if (signal != null)
            {
                signal.Dispatch();
            }
        }

        public void EmitSignal<T>(string signalName, T arg)
        {
            Signal<T> signal = GetSignal<Signal<T>>(signalName);
            if (signal != null)
            {
                signal.Dispatch(arg);
            }
        }

        public void EmitSignal<T1, T2>(string signalName, T1 arg1, T2 arg2)
        {
            Signal<T1, T2> signal = GetSignal<Signal<T1, T2>>(signalName);
            if (signal != null)
            {
                signal.Dispatch(arg1, arg2);
            }
        }

        /// <summary>
        /// The signal under that name when it has the asked arity, else null.
        /// </summary>
        private S GetSignal<S>(string signalName) where S : class
        {
            object signal;
            // The null check matters because Dictionary.TryGetValue throws ArgumentNullException
            // on a null key; here a null name is simply not found.
            if (signalName != null && m_signals.TryGetValue(signalName, out signal))
            {
                return signal as S;
            }
            return null;
        }
    }
}
