namespace Norbedor.PayClient.Impl.Bridge.Requests
{
    /// <summary>
    /// The request contains the meta information for the batch submission of transactions.
    /// </summary>
    public class SubmitTransactionsBatchRequest
    {
    }
}
