namespace Norbedor.PayClient.Bridge.Requests
{
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json;

    /// <summary>
    /// Permits a non-sticky login to a external service provider for a merchant.
    /// </summary>
    public class LoginMerchantRequest
    {
        /// <summary>
        /// Mode of the request.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public Environment ProviderMode { get; set; }

        /// <summary>
        /// Merchant identifier.
        /// </summary>
        public string MerchantIdentifier { get; set; }

        /// <summary>
        /// Merchant secret key.
        /// </summary>
        public string MerchantSecret { get; set; }
    }
}
