namespace Norbedor.PayClient
{
    /// <summary>
    /// The status of the operation in which the Bridge tried to execute.
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// OK is 0, so an unset Status reads as OK.
        /// </summary>
        OK,
        ERROR
    }
}
