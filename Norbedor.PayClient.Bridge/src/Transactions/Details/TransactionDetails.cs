/*
 * Extra data on a transaction: application fee, included tip amount, string metadata and
 * tip-adjustment status.
 */
using System.Collections.Generic;

namespace Norbedor.PayClient.Transactions.Details
{
	public class TransactionDetails
	{
		public decimal ApplicationFee { get; set; }

		public decimal IncludedTipAmount { get; set; }

		public Dictionary<string, string> Metadata { get; set; }

		public TipAdjustStatus TipAdjustStatus { get; set; }
	}
}
