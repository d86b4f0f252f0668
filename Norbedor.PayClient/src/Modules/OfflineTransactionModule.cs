/*
 * Each public method builds a service over the shared P3 bridge, passes OFFLINE as the mode where
 * the service takes one, and assigns the caller's callbacks to the service. It then wraps the
 * service in a matching process, starts that process and returns it. Results arrive only through
 * the callbacks, and the returned process is already running.
 */
using System;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Services;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Process;
using Environment = Norbedor.PayClient.Environment;

namespace Norbedor.PayClient.Modules
{
  /// <summary>
  /// Offline twin of the transaction module: the same process types, built with
  /// TransactionMode.OFFLINE, plus batch and offline-store operations.
  /// </summary>
  public class OfflineTransactionModule : IOfflineTransactionModule
  {
    /// <summary>
    /// Held weakly, so this module does not keep the bridge alive; once the bridge has been
    /// collected, Target yields null and every service built afterwards receives a null bridge.
    /// </summary>
    private WeakReference P3Bridge { get; }

    internal OfflineTransactionModule(IP3Bridge p3Bridge)
    {
      this.P3Bridge = new WeakReference(p3Bridge);
    }

    public IInteractiveProcess StartTransaction(Device device, TransactionParameters transactionParameters, TransactionProcessParameters transactionProcessParameters, TransactionStatusUpdated statusCallback, TransactionActionRequired actionCallback, TransactionCompleted completedCallback)
    {
      // device.Resource is read first, so a null device throws NullReferenceException before any
      // service or process exists. The callbacks are assigned in the initializer, which puts them
      // in place before Start is called.
      var executeTransactionProcess = new ExecuteTransactionProcess(new ExecuteTransactionService(P3Bridge.Target as IP3Bridge, device.Resource, TransactionMode.OFFLINE, transactionParameters, transactionProcessParameters)
      {
        OnTransactionStatusChanged = statusCallback,
        OnTransactionCompleted = completedCallback,
        OnTransactionActionRequired = actionCallback
      });
      // The process is started before it is returned, so the caller receives a running process and
      // does not need to call Start.
      executeTransactionProcess.Start();

      return executeTransactionProcess;
    }

    public IProcess AmendTransaction(TransactionParameters transactionParameters, TransactionStatusUpdated statusCallback, TransactionCompleted completedCallback)
    {
      var amendTransactionProcess =
        new AmendTransactionProcess(new AmendTransactionService(P3Bridge.Target as IP3Bridge, TransactionMode.OFFLINE, transactionParameters)
        {
          OnAmendTransactionCompleted = completedCallback,
          OnAmendTransactionStatusChanged = statusCallback
        });
      amendTransactionProcess.Start();
      return amendTransactionProcess;
    }

    public IProcess DeleteConfiguration(DeleteConfigurationCompleted deleteOfflineConfigurationCompleted)
    {
      // Unlike the transaction services, this service is built from the bridge alone with no mode
      // argument; the caller supplies only the completion callback.
      var deleteOfflineConfigurationProcess = new DeleteOfflineConfigurationProcess(
        new DeleteOfflineConfigurationService(this.P3Bridge.Target as IP3Bridge)
        {
          OnDeleteConfigurationCompleted = deleteOfflineConfigurationCompleted
        });

      deleteOfflineConfigurationProcess.Start();

      return deleteOfflineConfigurationProcess;
    }

    public IProcess DeleteStoredTransactions(DeleteStoredTransactionsCompleted completedCallback)
    {
      var deleteOfflineStoredTransactionsProcess = new DeleteOfflineStoredTransactionsProcess(
        new DeleteOfflineStoredTransactionsService(this.P3Bridge.Target as IP3Bridge)
        {
          OnDeleteOfflineStoredTransactionsCompleted = completedCallback
        });

      deleteOfflineStoredTransactionsProcess.Start();

      return deleteOfflineStoredTransactionsProcess;
    }

        public IProcess GetTransaction(string transactionIdentifier, GetTransactionCompleted completedCallback)
    {
      var getTransactionProcess =
        new GetTransactionProcess(new GetTransactionService(this.P3Bridge.Target as IP3Bridge, transactionIdentifier, TransactionMode.OFFLINE)
        {
          OnGetTransactionCompleted =  completedCallback
        });

      getTransactionProcess.Start();
      return getTransactionProcess;
    }

    public IProcess QueryTransactions(Transactions.FilterParameters filterParameters, bool includeReceipts, int offset, int limit, QueryTransactionsCompleted completedCallback)
    {
      // offset and limit go to the service as given, with no range check here, so paging rules
      // such as negative or zero values are left to the service.
      var queryTransactionsProcess =
        new QueryTransactionsProcess(new QueryTransactionsService(this.P3Bridge.Target as IP3Bridge,
            filterParameters, includeReceipts,
            offset, limit, TransactionMode.OFFLINE)
        {
          OnQueryTransactionCompleted = completedCallback
        });

      queryTransactionsProcess.Start();
      return queryTransactionsProcess;
    }

    public IProcess SubmitTransactionsBatch(SubmitTransactionsBatchCompleted submitTransactionsBatchCompleted )
    {

      // Like the delete operations, this is built from the bridge alone; the outcome comes back
      // through the callback as SubmitTransactionsBatchProcessDetails and an Error.
      var submitTransactionsBatchProcess = new SubmitTransactionsBatchProcess(
        new SubmitTransactionsBatchService(this.P3Bridge.Target as IP3Bridge)
        {
          OnSubmitTransactionsBatchCompleted = submitTransactionsBatchCompleted
        });


      submitTransactionsBatchProcess.Start();

      return submitTransactionsBatchProcess;
    }
  }
}
