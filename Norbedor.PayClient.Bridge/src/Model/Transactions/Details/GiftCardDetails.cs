/*
 * A gift card balance snapshot; Currency is written by name through StringEnumConverter, while the
 * date and decimal fields use Newtonsoft's default handling.
 */
namespace Norbedor.PayClient.Model.Transactions.Details
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class GiftCardDetails
    {
        public DateTime ExpiryDate { get; set; }

        public decimal CurrentBalance { get; set; }

        public decimal PreviousBalance { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public Currency Currency { get; set; }
    }
}
