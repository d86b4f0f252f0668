/*
 * Refund state for a transaction, held in public fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Norbedor.PayClient.Transactions.Details
{
	public class RefundDetails
	{
		/// <summary>
		/// ItemConverterType applies StringEnumConverter to each element of the set, so processes
		/// serialise as names.
		/// </summary>
		[JsonProperty(ItemConverterType=typeof(StringEnumConverter))]
		public HashSet<RefundDetailsProcess> Process;

		[JsonConverter(typeof(StringEnumConverter))]
		public RefundDetailsStatus Status;

		public List<RefundTransaction> RefundTransactions;
	}
}
