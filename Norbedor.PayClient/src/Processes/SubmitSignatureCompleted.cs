using Norbedor.PayClient.Errors;

namespace Norbedor.PayClient.Processes
{
    /// <summary>
    /// Delegate invoked when the submit signature process has been completed successfully or with an error.
    /// </summary>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void SubmitSignatureCompleted(Error error);
}
