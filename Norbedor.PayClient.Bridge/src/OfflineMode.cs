namespace Norbedor.PayClient
{
    /// <summary>
    /// UNKNOWN comes first, so a value that is not set reads as UNKNOWN rather than ENABLED or
    /// DISABLED.
    /// </summary>
    public enum OfflineMode
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Offline module is enabled.
        /// </summary>
        ENABLED,

        /// <summary>
        /// Offline module is disabled.
        /// </summary>
        DISABLED
    }
}
