/*
 * Shapes for serialised transaction results: the identifier and status of a submitted transaction
 * or refund, optional refund details, and the address and card-security verification outcomes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Details;

namespace Norbedor.PayClient.Model.Transactions
{
	public class SubmittedRefundTransaction 
	{
		public string Identifier { get; set; }

		public TransactionStatusDetails StatusDetails { get; set; }
	}

	public class SubmittedTransaction 
	{
		public string Identifier { get; set; }

		public TransactionStatusDetails StatusDetails { get; set; }

		public SubmittedRefundDetails RefundDetails { get; set; }
	}

	public class TransactionVerificationResults
	{
		/// <summary>
		/// StringEnumConverter reads and writes these enum values as their member names rather than
		/// numbers.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public TransactionVerificationResult AvsZipCodeResult { get; set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public TransactionVerificationResult AvsStreetResult { get; set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public TransactionVerificationResult CvvResult { get; set; }
	}
}
