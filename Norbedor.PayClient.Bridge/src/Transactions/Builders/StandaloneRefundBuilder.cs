/*
 * Fluent builder for a refund that is not tied to an earlier transaction, so the constructor takes
 * amount and currency instead of a referenced identifier. Optional setters record workflow,
 * subject, custom identifier, statement descriptor, application fee and metadata. Each setter
 * returns the same builder and overwrites any earlier value. Build passes the builder to
 * TransactionParameters.
 */
using System.Collections.Generic;
using Norbedor.PayClient.Model.Transactions;

namespace Norbedor.PayClient.Transactions.Builders
{
	public class StandaloneRefundBuilder
	{
		internal decimal? _Amount { get; private set; }

		internal Currency? _Currency { get; private set; }

		/// <summary>
		/// Unlike the other transaction builders, this one keeps the workflow in
		/// _TransactionWorkflowType rather than _Workflow.
		/// </summary>
		internal TransactionWorkflowType? _TransactionWorkflowType { get; private set; }

		internal string _Subject { get; private set; }

		internal string _CustomIdentifier { get; private set; }

		internal string _StatementDescriptor { get; private set; }

		/// <summary>
		/// Null until ApplicationFee is called, so an unset fee differs from an explicit zero.
		/// </summary>
		internal decimal? _ApplicationFee { get; private set; }

		internal Dictionary<string, string> _Metadata { get; private set; }

		public StandaloneRefundBuilder(decimal amount, Currency currency)
		{
			_Amount = amount;
			_Currency = currency;
		}

		public StandaloneRefundBuilder Workflow(TransactionWorkflowType transactionWorkflowType)
		{
			_TransactionWorkflowType = transactionWorkflowType;
			return this;
		}

		public StandaloneRefundBuilder Subject(string subject)
		{
			_Subject = subject;
			return this;
		}

		public StandaloneRefundBuilder CustomIdentifier(string customIdetifier)
		{
			_CustomIdentifier = customIdetifier;
			return this;
		}

		public StandaloneRefundBuilder StatementDescriptor(string statementDescriptor)
		{
			_StatementDescriptor = statementDescriptor;
			return this;
		}

		public StandaloneRefundBuilder ApplicationFee(decimal applicationfee)
		{
			_ApplicationFee = applicationfee;
			return this;
		}

		public StandaloneRefundBuilder Metadata(Dictionary<string, string> metadata)
		{
			_Metadata = metadata;
			return this;
		}

		public TransactionParameters Build()
		{
			return new TransactionParameters(this);
		}
	}
}
