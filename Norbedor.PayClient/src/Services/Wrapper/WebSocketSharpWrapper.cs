/*
 * Wraps a websocket-sharp WebSocket behind IWebSocketWrapper. The four library events are
 * forwarded to delegate properties, and Open, Close and SendMessage start asynchronous library
 * operations after checking IsAlive. Both constructors attach the same handlers; one takes an
 * existing socket and the other builds one from a host and port through UrlUtil. Only text
 * messages reach OnMessage.
 */
using System;
using NLog;
using Norbedor.PayClient.P3.Util;
using WebSocketSharp;
using Logger = NLog.Logger;

namespace Norbedor.PayClient.Services.Wrapper
{
    class WebSocketSharpWrapper : IWebSocketWrapper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private WebSocket WebSocket { get; }

        public WebSocketOpened OnOpened { get; set; }
        public WebSocketClosed OnClosed { get; set; }
        public WebSocketError OnError { get; set; }
        public WebSocketMessage OnMessage { get; set; }

        /// <summary>
        /// Internal constructor that takes a ready socket, so code inside the assembly can supply
        /// its own WebSocket; the handlers are attached the same way as in the public one.
        /// </summary>
        internal WebSocketSharpWrapper(WebSocket webSocket)
        {
            WebSocket = webSocket;
            initEventHandlers();
        }

        public WebSocketSharpWrapper(string host, int port)
        {
            string url = UrlUtil.ConstructWebSocketUrl(host, port);
            WebSocket = new WebSocket(url);
            initEventHandlers();
        }

        private void initEventHandlers()
        {
            WebSocket.OnOpen += WebSocket_OnOpened;
            WebSocket.OnClose += WebSocket_OnClosed;
            WebSocket.OnError += WebSocket_OnError;
            WebSocket.OnMessage += WebSocket_OnMessage;
        }

        public void Open()
        {
            // Opening a connection that is already alive throws InvalidOperationException rather
            // than connecting twice.
            if (WebSocket.IsAlive)
            {
                throw new InvalidOperationException();
            }

            // ConnectAsync returns before the handshake finishes; the outcome arrives later
            // through the event delegates, with OnOpened on success.
            WebSocket.ConnectAsync();
        }

        public void Close(string reason)
        {
            // Close and SendMessage both require a live connection and throw
            // InvalidOperationException otherwise.
            if (!WebSocket.IsAlive)
            {
                throw new InvalidOperationException();
            }

            // Closes with the normal status code and the given reason; OnClosed later reports the
            // code and reason from the library's close event.
            WebSocket.CloseAsync(CloseStatusCode.Normal, reason);
        }

        public void SendMessage(string message)
        {
            if (!WebSocket.IsAlive)
            {
                throw new InvalidOperationException();
            }
            // The completion callback ignores its result, so SendMessage returns without reporting
            // whether the message was delivered.
            WebSocket.SendAsync(message, sent => { });
        }

        public bool IsAlive()
        {
            return WebSocket.IsAlive;
        }

        private void WebSocket_OnOpened(object sender, EventArgs args)
        {
            OnOpened?.Invoke();
        }

        private void WebSocket_OnError(object sender, ErrorEventArgs args)
        {
            OnError?.Invoke(args.Exception, args.Message);
        }

        private void WebSocket_OnClosed(object sender, CloseEventArgs args)
        {
            OnClosed?.Invoke(args.Code, args.Reason);
        }

        private void WebSocket_OnMessage(object sender, MessageEventArgs args)
        {
            // Checked in the order text, binary, ping; only text data is forwarded, so an
            // OnMessage subscriber never receives binary payloads, and a message of any other kind
            // is dropped without a log line.
            if (args.IsText)
            {
                Logger.Debug("Received Text data");
                OnMessage?.Invoke(args.Data);
            }
            else if (args.IsBinary)
            {
                Logger.Debug("Ignoring received Binary data");
            }
            else if (args.IsPing)
            {
                Logger.Debug("Ignoring received Ping message");
            }
        }
    }
}
