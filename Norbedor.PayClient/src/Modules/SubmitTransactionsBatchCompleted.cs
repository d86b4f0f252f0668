using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Model.Transactions;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// Delegate invoked when the submit transactions batch process has been completed successfully or with an error.
    /// </summary>
    /// <param name="submitTransactionsBatchProcessDetails">Submit transactions batch process details.</param>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void SubmitTransactionsBatchCompleted(SubmitTransactionsBatchProcessDetails submitTransactionsBatchProcessDetails, Error error);
}
