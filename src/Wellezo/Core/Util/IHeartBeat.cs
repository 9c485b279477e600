/*
 * Disposable source of a parameterless HeartBeat event, created by
 * IThreadDispatcher.GenerateHeartBeat.
 */
using System;

namespace Wellezo.Core.Util
{
    public interface IHeartBeat : IDisposable
    {
        event Action HeartBeat;
    }
}
