namespace Norbedor.PayClient.Bridge.Responses
{
    using Newtonsoft.Json;

    /// <summary>
    /// A response message in response to a request to abort a specific operation which is currently occurring on the system cache.
    /// </summary>
    public class AbortOperationResponse
    {
        /// <summary>
        /// Status of the abort request.
        /// </summary>
        public AbortStatus AbortStatus { get; set; }
    }
}
