using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Transactions;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// When a transaction is completed (or an error occured) this delegate is called, passing the output of the transaction.
    /// </summary>
    /// <param name="transaction">Output of the transaction, only when transaction process succeeds.</param>
    /// <param name="transactionProcessDetails">Transaction process details.</param>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void TransactionCompleted(Transaction transaction, TransactionProcessDetails transactionProcessDetails, Error error);
}
