/*
 * Bundles a web client, network settings, an online-status monitor and a transport factory into
 * one disposable unit.
 */
using System;

namespace Wellezo.Core.Net {
    public interface INetPackage : IDisposable {
        IWebClient WebClient { get; }
        NetSettings Settings { get; }
        INetStatus NetStatus { get; }
        TransportFactoryBase TransportFactory { get; }
    }
}
