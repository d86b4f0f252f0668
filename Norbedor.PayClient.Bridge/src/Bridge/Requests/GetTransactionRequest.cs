namespace Norbedor.PayClient.Bridge.Requests
{
    using Norbedor.PayClient.Transactions;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Gets the information for a specific transaction.
    /// </summary>
    public class GetTransactionRequest
    {
        /// <summary>
        /// Transaction identifier.
        /// </summary>
        public string TransactionIdentifier { get; set; }

        /// <summary>
        /// The mode in which the operation should be performed. See the <see cref="TransactionMode"/> for detailed information.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TransactionMode Mode { get; set; }
    }
}
