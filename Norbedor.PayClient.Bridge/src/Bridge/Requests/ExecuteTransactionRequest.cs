namespace Norbedor.PayClient.Bridge.Requests
{
    using Norbedor.PayClient.Transactions;
    using Norbedor.PayClient.Transactions.Process;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// This request is used to trigger execution of a transaction against the a desired payment terminal.
    /// </summary>
    public class ExecuteTransactionRequest
    {
        /// <summary>
        /// Optional. Null unless the caller sets it.
        /// </summary>
        public string SessionIdentifier { get; set; }

        /// <summary>
        /// Transaction parameters.
        /// </summary>
        public TransactionParameters TransactionParameters { get; set; }

        /// <summary>
        /// Process step parameters.
        /// </summary>
        public TransactionProcessParameters ProcessParameters { get; set; }

        /// <summary>
        /// Account parameters.
        /// </summary>
        public AccountParameters AccountParameters { get; set; }
        
        /// <summary>
        /// The mode in which the operation should be performed. See the <see cref="TransactionMode"/> for detailed information.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TransactionMode Mode { get; set; }

        /// <summary>
        /// There is no parameterless constructor, so every instance created in code has an explicit
        /// Mode.
        /// </summary>
        public ExecuteTransactionRequest(TransactionMode transactionMode)
        {
            Mode = transactionMode;
        }
    }
}
