namespace Norbedor.PayClient.P3
{
    /// <summary>
    /// The state of the phone client.
    /// </summary>
    internal enum ConnectionState
    {
        /// <summary>
        /// Indicates that the pos client has been initialized.
        /// </summary>
        INITIALIZED = 0,

        /// <summary>
        /// Indicates that the phone client is connected to the bridge.
        /// </summary>
        CONNECTED = 1,

        /// <summary>
        /// Indicates that the phone client is disconnected from the bridge.
        /// </summary>
        DISCONNECTED = 2
    };
}
