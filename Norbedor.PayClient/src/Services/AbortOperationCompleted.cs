using Norbedor.PayClient.Errors;

namespace Norbedor.PayClient.Services
{
    /// <summary>
    /// Delegate used when the abort process has been completed successfully or with an error.
    /// </summary>
    /// <param name="status">The status of the abort process.</param>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void AbortOperationCompleted(AbortStatus status, Error error);
}
