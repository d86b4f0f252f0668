/*
 * Fluent builder for an activation transaction. The constructor requires amount and currency,
 * while subject, custom identifier, statement descriptor, metadata and workflow are optional and
 * stay null until set. Each setter returns the same builder, and a repeated call overwrites the
 * earlier value. Build hands the whole builder to TransactionParameters, which reads the internal
 * fields.
 */
using System.Collections.Generic;
using Norbedor.PayClient.Model.Transactions;

namespace Norbedor.PayClient.Transactions.Builders
{
	public class ActivationBuilder
	{
		/// <summary>
		/// The type is nullable, but the constructor always assigns it, so it is never null on this
		/// builder.
		/// </summary>
		internal decimal? _Amount { get; private set; }

		internal Currency? _Currency { get; private set; }

		internal string _Subject { get; private set; }

		internal string _CustomIdentifier { get; private set; }

		internal string _StatementDescriptor { get; private set; }

		internal Dictionary<string, string> _Metadata { get; private set; }

		internal TransactionWorkflowType? _Workflow { get; private set; }

		public ActivationBuilder(decimal amount, Currency currency)
		{
			_Amount = amount;
			_Currency = currency;
		}

		public ActivationBuilder Subject(string subject)
		{
			_Subject = subject;
			return this;
		}

		public ActivationBuilder CustomIdentifier(string customIdentifier)
		{
			_CustomIdentifier = customIdentifier;
			return this;
		}

		public ActivationBuilder StatementDescriptor(string statementDescriptor)
		{
			_StatementDescriptor = statementDescriptor;
			return this;
		}

		/// <summary>
		/// The dictionary is stored by reference, so changes the caller makes to it before Build
		/// are seen.
		/// </summary>
		public ActivationBuilder Metadata(Dictionary<string, string> metadata)
		{
			_Metadata = metadata;
			return this;
		}

		public ActivationBuilder Workflow(TransactionWorkflowType workflow)
		{
			_Workflow = workflow;
			return this;
		}

		public TransactionParameters Build()
		{
			return new TransactionParameters(this);
		}
	}
}
