using Norbedor.PayClient.Errors;

namespace Norbedor.PayClient
{
    /// <summary>
    /// Delegate invoked when the delete configuration operation has been completed.
    /// </summary>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void DeleteConfigurationCompleted(Error error);
}
