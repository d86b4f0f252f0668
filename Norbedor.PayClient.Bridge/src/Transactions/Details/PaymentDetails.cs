/*
 * Describes how a payment was made: scheme, source and customer verification, each serialised as
 * its enum member name by StringEnumConverter, plus a masked account number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Norbedor.PayClient.Transactions.Details
{
	public class PaymentDetails
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public PaymentDetailsScheme Scheme { get; set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public PaymentDetailsSource Source { get; set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public PaymentDetailsCustomerVerification CustomerVerification { get; set; }

		public string MaskedAccountNumber { get; set; }

		public PaymentDetails()
		{
		}
	}
}
