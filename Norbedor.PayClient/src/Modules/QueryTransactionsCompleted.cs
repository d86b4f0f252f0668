using System.Collections.Generic;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Transactions;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// Delegate invoked when the query transactions process has been completed successfully or with an error.
    /// </summary>
    /// <param name="transactions">A list of transactions, only when query transactions process succeeds.</param>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void QueryTransactionsCompleted(List<Transaction> transactions, Error error);
}
