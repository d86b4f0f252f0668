namespace Norbedor.PayClient.Bridge.Responses
{
    using Newtonsoft.Json;
    using Norbedor.PayClient.Transactions;

    /// <summary>
    /// A non-generic response which comes back from most service requests.
    /// </summary>
    public class GenericTransactionResponse
    {
        /// <summary>
        /// The state of the trasnaction at the time of this update.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionState State { get; set; }

        /// <summary>
        /// The state details may or may not contain information about how to resolve the condition
        /// which resulted in the action being triggered (or about the state in general). 
        /// Actions which offer information via this field will also contain 
        /// the information inside the <see cref="Action.ActionDetails"/> property.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionStateDetails StateDetails { get; set; }

        /// <summary>
        /// Additional readable status information for display on a Merchant application.
        /// </summary>
        public string[] Information { get; set; }

        /// <summary>
        /// Transaction response information. Holds information about the execution of the transaction thus far. Could be anywhere from 
        /// being just initialized to being completely/partially finished.
        /// </summary>
        public Transaction Transaction { get; set; }
    }
}
