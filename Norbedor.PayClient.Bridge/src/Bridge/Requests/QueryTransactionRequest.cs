namespace Norbedor.PayClient.Bridge.Requests
{
    using Norbedor.PayClient.Transactions;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json;

    /// <summary>
    /// Queries a list of transactions.
    /// </summary>
    public class QueryTransactionRequest
    {
        /// <summary>
        /// The filters used to query the transactions.
        /// </summary>
        public FilterParameters FilterParameters { get; set; }

        /// <summary>
        /// False, 0 and 0 are the defaults when not set. No range checks are made here.
        /// </summary>
        public bool IncludeReceipts { get; set; }

        public int Offset { get; set; }

        public int Limit { get; set; }

        /// <summary>
        /// The mode in which the operation should be performed. See the <see cref="TransactionMode"/> for detailed information.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TransactionMode Mode { get; set; }
    }
}
