namespace Norbedor.PayClient.Bridge.Responses
{
    using Norbedor.PayClient.Transactions;

    /// <summary>
    /// This response holds information for a specific transaction.
    /// </summary>
    public class GetTransactionResponse
    {
        /// <summary>
        /// Transaction information.
        /// </summary>
        public Transaction Transaction { get; set; }
    }
}
