namespace Norbedor.PayClient.Bridge.Requests
{
    using Norbedor.PayClient.Transactions.Actions;
    using Norbedor.PayClient.Transactions;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json;

    /// <summary>
    /// Submit a signature for a SIGNATURE_REQUEST action in cases where the Merchant application supports
    /// an integrated means of capturing end-user signature.
    /// </summary>
    public class SubmitSignatureRequest
    {
        /// <summary>
        /// Type of signature.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SignatureType Type { get; set; }

        /// <summary>
        /// Signature data.
        /// </summary>
        public string Data { get; set; }
    }
}
