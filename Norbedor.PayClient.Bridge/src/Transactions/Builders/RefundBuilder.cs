/*
 * Fluent builder for refunding an existing transaction, which is named by the identifier passed to
 * the constructor. Amount with currency, workflow, subject and custom identifier are optional and
 * stay null until set. Build passes the builder to TransactionParameters.
 */
using Norbedor.PayClient.Model.Transactions;

namespace Norbedor.PayClient.Transactions.Builders
{
	public class RefundBuilder
	{
		internal decimal? _Amount { get; private set; }

		internal Currency? _Currency { get; private set; }

		internal string _Subject { get; private set; }

		internal string _CustomIdentifier { get; private set; }

		internal string _ReferencedTransactionIdentifier { get; private set; }

		internal TransactionWorkflowType? _Workflow { get; private set; }

		public RefundBuilder(string transactionIdentifier)
		{
			_ReferencedTransactionIdentifier = transactionIdentifier;
		}

		/// <summary>
		/// Amount and currency are set together, so either both stay null or both hold values.
		/// </summary>
		public RefundBuilder AmountAndCurrency(decimal amount, Currency currency)
		{
			_Amount = amount;
			_Currency = currency;
			return this;
		}

		public RefundBuilder Workflow(TransactionWorkflowType workflow)
		{
			_Workflow = workflow;
			return this;
		}

		public RefundBuilder Subject(string subject)
		{
			_Subject = subject;
			return this;
		}

		public RefundBuilder CustomIdentifier(string customIdentifier)
		{
			_CustomIdentifier = customIdentifier;
			return this;
		}

		public TransactionParameters Build()
		{
			return new TransactionParameters(this);
		}
	}
}
