namespace Norbedor.PayClient
{
    /// <summary>
    /// The state of the pos client.
    /// </summary>
    public enum ClientState
    {
        /// <summary>
        /// Indicates that the pos client has been initialized.
        /// </summary>
        INITIALIZED = 0,

        /// <summary>
        /// Indicates that the pos client is connected with the terminal.
        /// </summary>
        CONNECTED = 1,

        /// <summary>
        /// Indicates that the pos client is disconnected.
        /// </summary>
        DISCONNECTED = 2
    };
}
