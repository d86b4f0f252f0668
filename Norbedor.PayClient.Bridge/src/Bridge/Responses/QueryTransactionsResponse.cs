namespace Norbedor.PayClient.Bridge.Responses
{
    using Norbedor.PayClient.Transactions;
    using System.Collections.Generic;

    /// <summary>
    /// This response holds information for the queried transactions.
    /// </summary>
    public class QueryTransactionsResponse
    {
        /// <summary>
        /// List of transactions.
        /// </summary>
        public List<Transaction> Transactions { get; set; }
    }
}
