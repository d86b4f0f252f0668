using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Transactions;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// Delegate invoked when the transaction has been retrieved successfully or with an error.
    /// </summary>
    /// <param name="transaction">The transaction, only when Get transaction process succeeds.</param>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void GetTransactionCompleted(Transaction transaction, Error error);
}
