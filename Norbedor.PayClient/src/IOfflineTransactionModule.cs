using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Services;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Process;

namespace Norbedor.PayClient
{
  /// <summary>
  /// The offline transaction module.
  /// </summary>
  public interface IOfflineTransactionModule
  {

    /// <summary>
    /// Executes an offline transaction.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="transactionParameters">The transaction parameters.</param>
    /// <param name="transactionProcessParameters">The transaction process parameters.</param>
    /// <param name="statusCallback">The status callback.</param>
    /// <param name="actionCallback">The action callback.</param>
    /// <param name="completedCallback">The completed callback.</param>
    IInteractiveProcess StartTransaction(Device device, TransactionParameters transactionParameters, TransactionProcessParameters transactionProcessParameters,
      TransactionStatusUpdated statusCallback,
      TransactionActionRequired actionCallback,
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

    /// <summary>
    /// Submits the transactions batch.    
    /// </summary>
    /// <param name="submitTransactionBatchCompleted">The callback invoked when the submit transactions batch is completed.</param>
    IProcess SubmitTransactionsBatch(SubmitTransactionsBatchCompleted submitTransactionBatchCompleted);

    /// <summary>
    /// Deletes the offline configuration.
    /// </summary>
    /// <param name="deleteOfflineConfigurationCompleted">The callback invoked when the delete configuration operation is completed.</param>
    IProcess DeleteConfiguration(DeleteConfigurationCompleted deleteOfflineConfigurationCompleted);

    /// <summary>
    /// Deletes the stored transactions.
    /// </summary>
    /// <param name="deleteOfflineStoredTransactionsCompleted">The callback invoked when the delete stored transactions operation is completed.</param>
    IProcess DeleteStoredTransactions(DeleteStoredTransactionsCompleted deleteOfflineStoredTransactionsCompleted);
  }
}
