using Norbedor.PayClient.Transactions;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// When a Status Update is available this delegate is called, passing the result of the update.
    /// </summary>
    /// <param name="transaction">The transaction.</param>
    /// <param name="transactionProcessDetails">Transaction process details.</param>
    /// <param name="abortable">True when the process is still abortable.</param>
    public delegate void TransactionStatusUpdated(Transaction transaction, TransactionProcessDetails transactionProcessDetails, bool abortable);
}
