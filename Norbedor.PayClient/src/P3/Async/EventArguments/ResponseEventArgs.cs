using System;
using Norbedor.PayClient.Bridge.Responses;
using Norbedor.PayClient.Errors;

namespace Norbedor.PayClient.P3.Async.EventArguments
{
    /// <summary>
    /// EventArgs that are passed on when a response is received.
    /// </summary>
    class ResponseEventArgs : EventArgs
    {
        /// <summary>
        /// Response Message received from the WebSocket
        /// </summary>
        public MasterResponseMessage ResponseMessage { get; }

        /// <summary>
        /// Error that occurred during message construction.
        /// </summary>
        public Error Error { get; }

        /// <summary>
        /// Initializes an instance of the ResponseEventArgs class
        /// with a MasterResponseMessage
        /// </summary>
        public ResponseEventArgs(MasterResponseMessage response)
        {
            // Exactly one of ResponseMessage and Error is set, depending on which constructor was
            // used.
            ResponseMessage = response;
        }

        /// <summary>
        /// Initializes an instance of the ResponseEventArgs class
        /// with an Error
        /// </summary>
        public ResponseEventArgs(Error error)
        {
            Error = error;
        }
    }
}
