namespace Norbedor.PayClient.Bridge.Actions
{
    using Newtonsoft.Json;
    using Norbedor.PayClient.Transactions;
    using Norbedor.PayClient.Transactions.Actions;
    using Norbedor.PayClient.Transactions.Process.Steps;

    /// <summary>
    /// A generic transaction action which requires a response for the operation to proceed.
    /// </summary>
    public class GenericTransactionAction
    {
        /// <summary>
        /// Serialized by name, so ActionType member names must stay stable.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ActionType Type { get; set; }
    }
}
