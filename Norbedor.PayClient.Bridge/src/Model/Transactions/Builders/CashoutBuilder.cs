namespace Norbedor.PayClient.Model.Transactions.Builders
{
    using Norbedor.PayClient.Transactions;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Mutable cashout builder. Every field stays null until its setter is called, and Build passes
    /// nulls on as they are.
    /// </summary>
    public class CashoutBuilder
    {
        /// <summary>
        /// The transaction subject. Add an arbitrary subject for the transaction.
        /// </summary>
        internal string _Subject { get; private set; }

        /// <summary>
        /// The transaction custom identifier. Add an arbitrary custom identifier.
        /// </summary>
        internal string _CustomIdentifier { get; private set; }

        /// <summary>
        /// The transaction statement descriptor. Add an arbitrary statement descriptor.
        /// </summary>
        internal string _StatementDescriptor { get; private set; }

        /// <summary>
        /// The transaction metadata. Add arbitrary metadata. Key-value API.
        /// </summary>
        internal Dictionary<String, String> _Metadata { get; private set; }

        /// <summary>
        /// The transaction workflow type. Choose which card data entry method will be used.
        /// </summary>
        internal Nullable<TransactionWorkflowType> _Workflow { get; private set; }

        /// <summary>
        /// Instantiates a new builder of the Cashout model.
        /// </summary>
        public CashoutBuilder()
        {

        }

        /// <summary>
        /// Sets the subject of the transaction.
        /// </summary>
        /// <param name="subject">Arbitrary subject.</param>
        /// <returns>Instance of the builder.</returns>
        public CashoutBuilder Subject(string subject)
        {
            this._Subject = subject;
            return this;
        }

        /// <summary>
        /// Sets the custom identifier of the transaction.
        /// </summary>
        /// <param name="customIdentifier">Arbitrary custom identifier.</param>
        /// <returns>Instance of the builder.</returns>
        public CashoutBuilder CustomIdentifier(string customIdentifier)
        {
            this._CustomIdentifier = customIdentifier;
            return this;
        }

        /// <summary>
        /// Sets the statement descriptor of the transaction.
        /// </summary>
        /// <param name="statementDescriptor">Arbitrary statement descriptor.</param>
        /// <returns>Instance of the builder.</returns>
        public CashoutBuilder StatementDescriptor(string statementDescriptor)
        {
            this._StatementDescriptor = statementDescriptor;
            return this;
        }

        /// <summary>
        /// Sets the metadata associated to the transaction.
        /// </summary>
        /// <param name="metadata">A dictionary of key value pairs as metadata.</param>
        /// <returns>Instance of the builder.</returns>
        public CashoutBuilder Metadata(Dictionary<String, String> metadata)
        {
            // Keeps the caller's dictionary reference. Changes made to it before Build are seen by
            // the build.
            this._Metadata = metadata;
            return this;
        }

        /// <summary>
        /// Sets the workflow type related to the POS capabilities.
        /// </summary>
        /// <param name="workflow">The desired workflow to be implemented.</param>
        /// <returns>Instance of the builder.</returns>
        public CashoutBuilder Workflow(TransactionWorkflowType workflow)
        {
            // Stored as nullable, so leaving it unset is distinguishable from the first enum
            // member.
            this._Workflow = workflow;
            return this;
        }

        /// <summary>
        /// Builds the transaction parameters.
        /// </summary>
        /// <returns>A new instance of the <see cref="TransactionParameters"/> class containing the parameters to execute a transaction.</returns>
        public TransactionParameters Build()
        {
            // Called repeatedly, this gives a new TransactionParameters each time from the current
            // builder state.
            return new TransactionParameters(this);
        }

    }
}
