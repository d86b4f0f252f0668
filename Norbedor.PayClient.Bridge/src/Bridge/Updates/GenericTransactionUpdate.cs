namespace Norbedor.PayClient.Bridge.Updates
{
    using Newtonsoft.Json;
    using Norbedor.PayClient.Transactions;
    using Norbedor.PayClient.Transactions.Actions;

    /// <summary>
    /// A generic transaction update which holds information about the state of the transaction and overall information.
    /// </summary>
    public class GenericTransactionUpdate
    {
        /// <summary>
        /// Sent as the enum name, so the TransactionState member names are part of the contract.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionState State { get; set; }

        /// <summary>
        /// The state details may or may not contain information about how to resolve the condition
        /// which resulted in the action being triggered. Actions which offer information via 
        /// this field will also contain the information inside the <see cref="ActionDetails"/> property..
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransactionStateDetails StateDetails { get; set; }

        /// <summary>
        /// Additional readable status information for display on a Merchant application.
        /// </summary>
        public string[] Information { get; set; }

        /// <summary>
        /// Whether the transaction can be aborted at the time of this update.
        /// </summary>
        public bool Abortable { get; set; }

        /// <summary>
        /// Transaction response information. Holds information about the execution of the transaction thus far. Could be anywhere from 
        /// being just initialized to being completely/partially finished.
        /// </summary>
        public Transaction Transaction { get; set; }
    }
}
