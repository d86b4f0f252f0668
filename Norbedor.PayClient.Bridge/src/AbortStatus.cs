namespace Norbedor.PayClient
{
    /// <summary>
    /// Status of a request to abort a specific cached operation.
    /// </summary>
    public enum AbortStatus
    {
        /// <summary>
        /// AbortOperationResponse has no string converter on this enum, so it may travel as a
        /// number. Reordering members changes the meaning.
        /// </summary>
        ERROR,
        NOTHING_TO_ABORT,
        CANNOT_BE_ABORTED,
        OK
    }
}
