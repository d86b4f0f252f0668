namespace Norbedor.PayClient.Impl.Bridge.Responses
{
    using Norbedor.PayClient.Model.Transactions;
    using System.Collections.Generic;

    /// <summary>
    /// This response holds information for previously executed transactions which we request to be submitted.
    /// </summary>
    public class SubmitTransactionsBatchResponse
    {
        /// <summary>
        /// May be null if the response carries no list.
        /// </summary>
        public List<SubmittedTransaction> Transactions { get; set; }
    }
}
