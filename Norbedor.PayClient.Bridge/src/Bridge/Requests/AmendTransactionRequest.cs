namespace Norbedor.PayClient.Bridge.Requests
{
    using Norbedor.PayClient.Transactions;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json;

    /// <summary>
    /// This request is used to trigger the amendment of any offline transaction which has been flagged as "workable" (recoverable).
    /// </summary>
    public class AmendTransactionRequest
    {
        /// <summary>
        /// The mode in which the operation should be performed. See the <see cref="TransactionMode"/> for detailed information.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TransactionMode Mode { get; set; }

        /// <summary>
        /// Transaction parameters.
        /// </summary>
        public TransactionParameters TransactionParameters { get; set; }
    }
}
