/*
 * Holds the outcomes of a transaction's AvsZipCode, AvsStreet and Cvv checks as JSON.
 */
using Norbedor.PayClient.Model.Transactions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
namespace Norbedor.PayClient.Impl.Model.Transactions
{
    public class TransactionVerificationResults
    {
        /// <summary>
        /// StringEnumConverter writes each result as its enum member name rather than its integer
        /// value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TransactionVerificationResult AvsZipCodeResult { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public TransactionVerificationResult AvsStreetResult { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public TransactionVerificationResult CvvResult { get; set; }
    }
}
