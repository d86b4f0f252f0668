/*
 * Each method builds a service over the weakly held P3 bridge, assigns the caller's callbacks,
 * wraps the service in a process, starts it and returns it. The four StartTransaction overloads
 * each pick an ExecuteTransactionService constructor from what the caller supplies: a device with
 * parameters, a device with a session identifier, parameters with account details, or a session
 * identifier with account details.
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
  /// Internal, so code outside this assembly reaches it only through the ITransactionModule
  /// interface.
  /// </summary>
  internal class TransactionModule : ITransactionModule
  {
    /// <summary>
    /// As in the offline module, a collected bridge makes Target null, and that null is handed to
    /// each new service.
    /// </summary>
    private WeakReference P3Bridge { get; }

    internal TransactionModule(IP3Bridge p3Bridge)
    {
      this.P3Bridge = new WeakReference(p3Bridge);
    }

    public IInteractiveProcess StartTransaction(Device device, TransactionParameters transactionParameters, TransactionProcessParameters transactionProcessParameters, TransactionStatusUpdated statusCallback, TransactionActionRequired actionCallback, TransactionCompleted completedCallback)
    {
      // A null device throws on device.Resource before anything starts. ONLINE is passed
      // explicitly here and in the session-plus-account overload, while the other two overloads
      // use constructors without a mode argument.
      var executeTransactionProcess = new ExecuteTransactionProcess(new ExecuteTransactionService(P3Bridge.Target as IP3Bridge, device.Resource, TransactionMode.ONLINE, transactionParameters, transactionProcessParameters)
      {
        OnTransactionStatusChanged = statusCallback,
        OnTransactionActionRequired = actionCallback,
        OnTransactionCompleted = completedCallback
      });

      executeTransactionProcess.Start();

      return executeTransactionProcess;
    }

    public IInteractiveProcess StartTransaction(TransactionParameters transactionParameters, AccountParameters accountParameters, TransactionStatusUpdated statusCallback, TransactionCompleted completedCallback)
    {
      // There is no device and no action callback here, so OnTransactionActionRequired is left
      // unassigned, and the account parameters go to the service in place of a device resource.
      var executeTransactionProcess = new ExecuteTransactionProcess(new ExecuteTransactionService(P3Bridge.Target as IP3Bridge, transactionParameters, accountParameters)
      {
        OnTransactionStatusChanged = statusCallback,
        OnTransactionCompleted = completedCallback
      });

      executeTransactionProcess.Start();

      return executeTransactionProcess;
    }

    public IInteractiveProcess StartTransaction(Device device, string sessionIdentifier, TransactionStatusUpdated statusCallback, TransactionActionRequired actionCallback, TransactionCompleted completedCallback)
    {
      // Starts an existing session on a device; the session identifier takes the place of the
      // transaction and process parameters.
      var executeTransactionProcess = new ExecuteTransactionProcess(new ExecuteTransactionService(P3Bridge.Target as IP3Bridge, device.Resource, sessionIdentifier)
      {
        OnTransactionStatusChanged = statusCallback,
        OnTransactionCompleted = completedCallback,
        OnTransactionActionRequired = actionCallback
      });

      executeTransactionProcess.Start();

      return executeTransactionProcess;
    }

    public IProcess AmendTransaction(TransactionParameters transactionParameters, TransactionStatusUpdated statusCallback, TransactionCompleted completedCallback)
    {
      var amendTransactionProcess =
        new AmendTransactionProcess(new AmendTransactionService(P3Bridge.Target as IP3Bridge, TransactionMode.ONLINE, transactionParameters)
        {
          OnAmendTransactionCompleted = completedCallback,
          OnAmendTransactionStatusChanged = statusCallback
        });
      amendTransactionProcess.Start();
      return amendTransactionProcess;
    }

    public IProcess GetTransaction(string transactionIdentifier, GetTransactionCompleted completedCallback)
    {
      var getTransactionProcess =
        new GetTransactionProcess(new GetTransactionService(this.P3Bridge.Target as IP3Bridge, transactionIdentifier, TransactionMode.ONLINE)
        {
          OnGetTransactionCompleted = completedCallback
        });

      getTransactionProcess.Start();
      return getTransactionProcess;
    }

    public IProcess QueryTransactions(Transactions.FilterParameters filterParameters, bool includeReceipts, int offset, int limit, QueryTransactionsCompleted completedCallback)
    {
      // Takes the same arguments as the offline query but passes ONLINE; offset and limit are
      // forwarded without checks.
      var queryTransactionsProcess =
        new QueryTransactionsProcess(new QueryTransactionsService(this.P3Bridge.Target as IP3Bridge,
            filterParameters, includeReceipts,
            offset, limit, TransactionMode.ONLINE)
        {
          OnQueryTransactionCompleted = completedCallback
        });

      queryTransactionsProcess.Start();
      return queryTransactionsProcess;
    }
      /// <summary>
      /// Declared to return IProcess although it builds an ExecuteTransactionProcess, the type the
      /// other overloads return as IInteractiveProcess, so callers see only Start unless they cast.
      /// </summary>
      public IProcess StartTransaction(string sessionIdentifier, AccountParameters accountParameters, TransactionStatusUpdated statusCallback, TransactionCompleted completedCallback)
    {
      var executeTransactionProcess = new ExecuteTransactionProcess(
        new ExecuteTransactionService(P3Bridge.Target as IP3Bridge, TransactionMode.ONLINE, sessionIdentifier, accountParameters)
      {
        OnTransactionStatusChanged = statusCallback,
        OnTransactionCompleted = completedCallback
      });

      executeTransactionProcess.Start();

      return executeTransactionProcess;
      }
  }
}
