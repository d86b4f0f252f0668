namespace Norbedor.PayClient.Model.Transactions.Process.Steps
{
    /// <summary>
    /// Mutable builder. Setters return the same instance for chaining, and Build may be called
    /// repeatedly to produce separate parameter objects.
    /// </summary>
    public class AskForTotalAmountStepParametersBuilder
    {
        internal decimal? _SuggestedAmount { get; private set; }

        internal bool _ShowAddTipConfirmationScreen { get; private set; }

        internal bool _ShowTotalAmountConfirmationScreen { get; private set; }

        internal decimal? _MaxTipAmount { get; private set; }

        public AskForTotalAmountStepParametersBuilder()
        {
            // These defaults apply until the setters override them: the add-tip screen is shown
            // and the total-amount screen is hidden.
            this._ShowAddTipConfirmationScreen = true;
            this._ShowTotalAmountConfirmationScreen = false;
        }

        /// <summary>
        /// Initial suggested tip amount.
        /// </summary>
        /// <param name="suggestedAmount">The suggested total amount.</param>
        /// <returns></returns>
        public AskForTotalAmountStepParametersBuilder SuggestedAmount(decimal suggestedAmount)
        {
            // Stays null unless this is called. A null flows through Build unchanged.
            this._SuggestedAmount = suggestedAmount;
            return this;
        }

        /// <summary>
        /// Wether or not we display the confirmation screen with the total amount after the user entered his/her tips.
        /// True by default.
        /// </summary>
        /// <param name="showAddTippConfirmationScreen">Boolean.</param>
        /// <returns></returns>
        public AskForTotalAmountStepParametersBuilder ShowAddTipConfirmationScreen(bool showAddTippConfirmationScreen)
        {
            this._ShowAddTipConfirmationScreen = showAddTippConfirmationScreen;
            return this;
        }

        /// <summary>
        /// Wether or not we display the confirmation screen with the total amount after the user entered his/her tips.
        /// False by default.
        /// </summary>
        /// <param name="showTotalAmountConfirmationScreen">Boolean.</param>
        /// <returns></returns>
        public AskForTotalAmountStepParametersBuilder ShowTotalAmountConfirmationScreen(bool showTotalAmountConfirmationScreen)
        {
            this._ShowTotalAmountConfirmationScreen = showTotalAmountConfirmationScreen;
            return this;
        }

        /// <summary>
        /// Sets the maximum tip amount permissible. Optional.
        /// </summary>
        /// <param name="maxTipAmount">The maximum tip amount</param>
        /// <returns></returns>
        public AskForTotalAmountStepParametersBuilder MaxTipAmount(decimal maxTipAmount)
        {
            // Not checked against SuggestedAmount or against zero or negative values here.
            this._MaxTipAmount = maxTipAmount;
            return this;
        }

        /// <summary>
        /// Builds the process step parameters.
        /// </summary>
        /// <returns>A new instance of the <see cref="ProcessStepParameters"/> class containing the parameters to execute the specific process step.</returns>
        public TippingProcessStepParameters Build()
        {
            // The values are copied at this moment. Later setter calls do not change an instance
            // already built.
            return new TippingProcessStepParameters(this);
        }
    }
}
