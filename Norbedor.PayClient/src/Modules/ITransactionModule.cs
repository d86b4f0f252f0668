using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Process;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// The transaction module.
    /// </summary>
    public interface ITransactionModule
    {
        /// <summary>
        /// Executes a transaction remote.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="transactionParameters">The transaction parameters.</param>
        /// <param name="transactionProcessParameters">The transaction process parameters.</param>
        /// <param name="statusCallback">The status callback.</param>
        /// <param name="actionCallback">The action callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        IInteractiveProcess StartTransaction(Device device, TransactionParameters transactionParameters,
            TransactionProcessParameters transactionProcessParameters,
            TransactionStatusUpdated statusCallback,
            TransactionActionRequired actionCallback,
            TransactionCompleted completedCallback);

        /// <summary>
        /// Requests an existing remote session ot start.
        /// </summary>
        /// <param name="device">The terminal to start the session.</param>
        /// <param name="sessionIdentifier">The session identifier.</param>
        /// <param name="statusCallback">The status callback.</param>
        /// <param name="actionCallback">The action required callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        IInteractiveProcess StartTransaction(Device device, string sessionIdentifier,
            TransactionStatusUpdated statusCallback,
            TransactionActionRequired actionCallback,
            TransactionCompleted completedCallback);

        /// <summary>
        /// Executes a transaction locally.
        /// </summary>
        /// <param name="transactionParameters">The transaction parameters.</param>
        /// <param name="accountParameters">The account parameters.</param>
        /// <param name="statusCallback">The status callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        IInteractiveProcess StartTransaction(TransactionParameters transactionParameters, AccountParameters accountParameters,
            TransactionStatusUpdated statusCallback,
            TransactionCompleted completedCallback);

        /// <summary>
        /// Requests an existing offline session to start.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="accountParameters">Parameters describing the payment account associated with the session.</param>
        /// <param name="statusCallback">The status callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        IProcess StartTransaction(string sessionId, AccountParameters accountParameters,
            TransactionStatusUpdated statusCallback,
            TransactionCompleted completedCallback);

        /// <summary>
        /// Amends the transaction.
        /// </summary>
        /// <param name="transactionParameters">The transaction parameters.</param>
        /// <param name="statusCallback">The status callback.</param>
        /// <param name="completedCallback">The completed callback.</param>
        IProcess AmendTransaction(TransactionParameters transactionParameters,
          TransactionStatusUpdated statusCallback,
          TransactionCompleted completedCallback);

        /// <summary>
        /// Gets a transaction.
        /// </summary>
        /// <param name="transactionIdentifier">The transaction identifier.</param>
        /// <param name="completed">The completed callback.</param>
        IProcess GetTransaction(string transactionIdentifier, GetTransactionCompleted completed);

        /// <summary>
        /// Queries the transactions.
        /// </summary>
        /// <param name="filterParameters">The filter parameters.</param>
        /// <param name="includeReceipts">If set to <c>true</c> [include receipts].</param>
        /// <param name="offset">The offset.</param>
        /// <param name="limit">The limit.</param>
        /// <param name="callback">The callback.</param>
   
        IProcess QueryTransactions(Transactions.FilterParameters filterParameters, bool includeReceipts, int offset, int limit, QueryTransactionsCompleted callback);

    }
}
