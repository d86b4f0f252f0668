/*
 * Abstracts a web socket behind open, close, send and liveness calls plus four callbacks, exposed
 * as settable delegate properties rather than events, so any holder of the wrapper can replace or
 * clear a handler.
 */
using System;

namespace Norbedor.PayClient.Services.Wrapper
{
    public delegate void WebSocketOpened();
    public delegate void WebSocketClosed(ushort code, string reason);
    public delegate void WebSocketMessage(string message);
    public delegate void WebSocketError(Exception exception, string errorInfo);

    public interface IWebSocketWrapper
    {
        WebSocketOpened OnOpened { get; set; }
        WebSocketClosed OnClosed { get; set; }
        WebSocketError OnError { get; set; }
        WebSocketMessage OnMessage { get; set; }

        void Open();
        void Close(string reason);
        void SendMessage(string message);
        bool IsAlive();
    }
}
