/*
 * Builds the parameters for adjusting the tip on an existing transaction. The referenced
 * transaction identifier, amount and currency all come through the constructor, and there are no
 * optional settings.
 */
namespace Norbedor.PayClient.Transactions.Builders
{
	public class AdjustTipBuilder
	{
		internal string _ReferencedTransactionIdentifier { get; private set; }

		internal decimal? _Amount { get; private set; }

		internal Currency? _Currency { get; private set; }

		public AdjustTipBuilder(string transactionIdentifier, decimal amount, Currency currency)
		{
			_ReferencedTransactionIdentifier = transactionIdentifier;
			_Amount = amount;
			_Currency = currency;
		}

		public TransactionParameters Build()
		{
			return new TransactionParameters(this);
		}
	}
}
