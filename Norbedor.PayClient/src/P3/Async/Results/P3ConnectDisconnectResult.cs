using Norbedor.PayClient.Errors;

namespace Norbedor.PayClient.P3.Async.Results
{
    /// <summary>
    /// Result for Asynchronous connect and disconnect functions
    /// </summary>
    class P3ConnectDisconnectResult
    {
        /// <summary>
        ///  Whether this client is currently connected to PayServer or not
        /// </summary>
        public bool IsConnected { get; }
        
        /// <summary>
        /// Error that (might) have occurred during connect/disconnect.
        /// </summary>
        public Error Error { get; }

        /// <summary>
        /// Initializes an instance of the P3ConnectDisconnectResult class
        /// </summary>
        public P3ConnectDisconnectResult(bool isConnected, Error error)
        {
            IsConnected = isConnected;
            Error = error;
        }
    }
}
