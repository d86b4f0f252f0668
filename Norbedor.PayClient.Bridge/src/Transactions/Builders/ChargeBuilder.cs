/*
 * Fluent builder for a charge. The constructor takes amount and currency and turns auto-capture
 * on. Optional setters record subject, custom identifier, statement descriptor, application fee,
 * included tip, metadata, workflow, payment scheme and tip adjustability. Every setter returns the
 * same builder, so calls chain in any order and a repeated call overwrites the earlier value.
 * Build passes the builder to TransactionParameters, which reads the internal fields.
 */
using System.Collections.Generic;
using Norbedor.PayClient.Model.Transactions;
using Norbedor.PayClient.Transactions.Details;

namespace Norbedor.PayClient.Transactions.Builders
{
	public class ChargeBuilder
	{
		internal decimal? _Amount { get; private set; }

		internal Currency? _Currency { get; private set; }

		/// <summary>
		/// True from the constructor unless AutoCapture(false) is called.
		/// </summary>
		internal bool _AutoCapture { get; private set; }

		/// <summary>
		/// A plain bool with no constructor assignment, so it is false unless TipAdjustable(true)
		/// is called.
		/// </summary>
		internal bool _TipAdjustable { get; private set; }

		internal string _Subject { get; private set; }

		internal string _CustomIdentifier { get; private set; }

		internal string _StatementDescriptor { get; private set; }

		/// <summary>
		/// Nullable, so an unset fee stays null and can be told apart from an explicit zero; the
		/// included tip amount and the scheme work the same way.
		/// </summary>
		internal decimal? _ApplicationFee { get; private set; }

		internal decimal? _IncludedTipAmount { get; private set; }

		internal Dictionary<string, string> _Metadata { get; private set; }

		internal TransactionWorkflowType? _Workflow { get; private set; }

		internal PaymentDetailsScheme? _Scheme { get; private set; }

		public ChargeBuilder(decimal amount, Currency currency)
		{
			_Amount = amount;
			_Currency = currency;
			_AutoCapture = true;
		}

		public ChargeBuilder Subject(string subject)
		{
			_Subject = subject;
			return this;
		}

		public ChargeBuilder CustomIdentifier(string customIdentifier)
		{
			_CustomIdentifier = customIdentifier;
			return this;
		}

		public ChargeBuilder StatementDescriptor(string statementDescriptor)
		{
			_StatementDescriptor = statementDescriptor;
			return this;
		}

		public ChargeBuilder ApplicationFee(decimal applicationFee)
		{
			_ApplicationFee = applicationFee;
			return this;
		}

		public ChargeBuilder IncludedTipAmount(decimal includedTipAmout)
		{
			_IncludedTipAmount = includedTipAmout;
			return this;
		}

		/// <summary>
		/// Stored by reference, so the caller's later edits before Build are seen.
		/// </summary>
		public ChargeBuilder Metadata(Dictionary<string, string> metadata)
		{
			_Metadata = metadata;
			return this;
		}

		public ChargeBuilder AutoCapture(bool autoCapture)
		{
			_AutoCapture = autoCapture;
			return this;
		}

		public ChargeBuilder TipAdjustable(bool tipAdjustable)
		{
			_TipAdjustable = tipAdjustable;
			return this;
		}

		public ChargeBuilder Workflow(TransactionWorkflowType workflow)
		{
			_Workflow = workflow;
			return this;
		}

		public ChargeBuilder Scheme(PaymentDetailsScheme scheme)
		{
			_Scheme = scheme;
			return this;
		}

		public TransactionParameters Build()
		{
			return new TransactionParameters(this);
		}
	}
}
