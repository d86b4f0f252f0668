using Norbedor.PayClient.Errors;

namespace Norbedor.PayClient
{
    /// <summary>
    /// Delegate invoked when the disconnect process has been completed successfully or with an error.
    /// </summary>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void DisconnectCompleted(Error error);
}
