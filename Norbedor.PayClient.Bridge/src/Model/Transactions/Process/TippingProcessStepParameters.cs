namespace Norbedor.PayClient.Model.Transactions.Process
{
    using global::Norbedor.PayClient.Model.Transactions.Process.Steps;
    using global::Norbedor.PayClient.Transactions.Process;
    using global::Norbedor.PayClient.Transactions.Process.Steps;

    /// <summary>
    /// Immutable tipping settings. They are filled only from the total-amount or tip-amount
    /// builders, so each instance carries one consistent set of flags.
    /// </summary>
    public class TippingProcessStepParameters : ProcessStepParameters
    {
        /// <summary>
        /// True only when built from AskForTotalAmountStepParametersBuilder, false when built from
        /// AskForTipAmountStepParametersBuilder. Nothing else sets it.
        /// </summary>
        internal bool AskForTotalAmount { get; }

        /// <summary>
        /// Initial suggested amount for the tip/total amount.
        /// </summary>
        internal decimal? SuggestedAmount { get; }

        /// <summary>
        /// Wether or not we display the confirmation screen with the total amount after the user entered his/her tips.
        /// </summary>
        internal bool ShowAddTipConfirmationScreen { get; }

        /// <summary>
        /// Wether or not we display the confirmation screen with the total amount after the user entered his/her tips.
        /// </summary>
        internal bool ShowTotalAmountConfirmationScreen { get; }

        /// <summary>
        /// Option to restrict the maximum tip amount permissible (optional).
        /// </summary>
        internal decimal? MaxTipAmount { get; }

        /// <summary>
        /// Kept private so an instance always comes from one of the builders.
        /// </summary>
        private TippingProcessStepParameters()
        {

        }

        public TippingProcessStepParameters(AskForTipAmountStepParametersBuilder askForTipAmountStepParametersBuilder)
        {
            // Fixed here rather than taken from the builder. The kind of builder passed in decides
            // the mode.
            this.AskForTotalAmount = false;
            this.SuggestedAmount = askForTipAmountStepParametersBuilder._SuggestedAmount;
            this.ShowAddTipConfirmationScreen = askForTipAmountStepParametersBuilder._ShowAddTipConfirmationScreen;
            this.ShowTotalAmountConfirmationScreen = askForTipAmountStepParametersBuilder._ShowTotalAmountConfirmationScreen;
            this.MaxTipAmount = askForTipAmountStepParametersBuilder._MaxTipAmount;
        }

        public TippingProcessStepParameters(AskForTotalAmountStepParametersBuilder askForTotalAmountStepParametersBuilder)
        {
            // The same copy as the tip-amount constructor, except this marks the total-amount
            // mode.
            this.AskForTotalAmount = true;
            this.SuggestedAmount = askForTotalAmountStepParametersBuilder._SuggestedAmount;
            this.ShowAddTipConfirmationScreen = askForTotalAmountStepParametersBuilder._ShowAddTipConfirmationScreen;
            this.ShowTotalAmountConfirmationScreen = askForTotalAmountStepParametersBuilder._ShowTotalAmountConfirmationScreen;
            this.MaxTipAmount = askForTotalAmountStepParametersBuilder._MaxTipAmount;
        }

        /// <summary>
        /// Entry point that picks a builder for the tipping style. Each call returns a new,
        /// independent builder.
        /// </summary>
        public class Builder
        {
            public AskForTipAmountStepParametersBuilder AskForTipAmount()
            {
                return new AskForTipAmountStepParametersBuilder();
            }

            public AskForTotalAmountStepParametersBuilder AskForTotalAmount()
            {
                return new AskForTotalAmountStepParametersBuilder();
            }

            /// <summary>
            /// This builder and the percentage one below are separate types. They do not go through
            /// the two constructors above.
            /// </summary>
            public AskForFixedTipStepParametersBuilder AskForFixedTip()
            {
                return new AskForFixedTipStepParametersBuilder();
            }

            public AskForPercentageChoiceTipStepParametersBuilder AskForPercentageTip()
            {
                return new AskForPercentageChoiceTipStepParametersBuilder();
            }
        }
    }
}
