/*
 * Builds capture parameters for an existing transaction, which is named by the identifier passed
 * to the constructor.
 */
namespace Norbedor.PayClient.Transactions.Builders
{
	public class CaptureBuilder
	{
		internal decimal? _Amount { get; private set; }

		internal Currency? _Currency { get; private set; }

		internal string _ReferencedTransactionIdentifier { get; private set; }

		public CaptureBuilder(string transactionIdentifier)
		{
			_ReferencedTransactionIdentifier = transactionIdentifier;
		}

		/// <summary>
		/// Optional: if this is never called, both amount and currency stay null when the builder
		/// reaches TransactionParameters.
		/// </summary>
		public CaptureBuilder AmountAndCurrency(decimal amount, Currency currency)
		{
			_Amount = amount;
			_Currency = currency;
			return this;
		}

		public TransactionParameters Build()
		{
			return new TransactionParameters(this);
		}
	}
}
