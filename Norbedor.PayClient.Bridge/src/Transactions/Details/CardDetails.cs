/*
 * Card data in serialised form: holder name, expiry month and year, fingerprint, masked number,
 * scheme and numeric country code, with the scheme read and written as its enum name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Norbedor.PayClient.Transactions.Details
{
	public class CardDetails
	{
		public string CardHolderName { get;  set; }

		public int ExpiryMonth { get;  set; }

		public int ExpiryYear { get;  set; }

		public string Fingerprint { get;  set; }

		public string MaskedCardNumber { get;  set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public PaymentDetailsScheme Scheme { get;  set; }

		public string CountryCodeNumeric { get; set; }
	}
}
