using System;
using System.IO;

namespace EllaLio.ProjectX.LibClient
{
    /// <summary>
    /// ProjectXGameManager.InitGameNetworkClient calls CreateClient by name, with these parameters
    /// in this order.
    /// </summary>
    public static class ClientFactory
    {
        /// <summary>
        /// decodeMessage turns a received body into a message (stream, message type or null,
        /// message id); decodeOnTick makes that happen in Tick instead of on the receive thread.
        /// </summary>
        public static IClient CreateClient(IClientEventHandler eventHandler, Func<Stream, Type, int, object> decodeMessage, bool decodeOnTick)
        {
            return new Client(eventHandler, decodeMessage, decodeOnTick);
        }
    }
}
