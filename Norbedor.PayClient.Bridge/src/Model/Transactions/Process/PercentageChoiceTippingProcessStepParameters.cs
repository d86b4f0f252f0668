/*
 * Carries the settings for a percentage-choice tipping step: three tip percentages, a
 * total-confirmation flag and an optional custom-tip definition. They are read once from an
 * AskForPercentageChoiceTipStepParametersBuilder, whose Build calls the public constructor. Values
 * stay as the builder held them, so any unset percentage or flag is null. The nested Builder
 * matches the one on the fixed-tip parameters and hands out fresh step builders.
 */
using Newtonsoft.Json;
using Norbedor.PayClient.Model.Transactions.Process.Steps;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Process;
using Norbedor.PayClient.Transactions.Process.Steps;

namespace Norbedor.PayClient.Model.Transactions.Process
{
	public class PercentageChoiceTippingProcessStepParameters : ProcessStepParameters
	{
		internal decimal? Percentage1 { get; }

		internal decimal? Percentage2 { get; }

		internal decimal? Percentage3 { get; }

		internal bool? ShowTotalAmountConfirmationScreen { get; }

		internal AskForCustomTip Custom { get; }

		private PercentageChoiceTippingProcessStepParameters()
		{
		}

		public PercentageChoiceTippingProcessStepParameters(AskForPercentageChoiceTipStepParametersBuilder askForPercentageChoiceTipStepParametersBuilder)
		{
			Percentage1 = askForPercentageChoiceTipStepParametersBuilder.Percentage1;
			Percentage2 = askForPercentageChoiceTipStepParametersBuilder.Percentage2;
			Percentage3 = askForPercentageChoiceTipStepParametersBuilder.Percentage3;
			ShowTotalAmountConfirmationScreen = askForPercentageChoiceTipStepParametersBuilder._ShowTotalAmountConfirmationScreen;

			// The custom-tip builder is built only when one was supplied; otherwise Custom stays
			// null. Because Build copies the builder's values into a new AskForCustomTip here,
			// later changes to that builder do not reach this object.
			if (askForPercentageChoiceTipStepParametersBuilder._Custom != null)
			{
				Custom = askForPercentageChoiceTipStepParametersBuilder._Custom.Build();
			}
		}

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

			public AskForFixedTipStepParametersBuilder AskForFixedTip()
			{
				return new AskForFixedTipStepParametersBuilder();
			}

			public AskForPercentageChoiceTipStepParametersBuilder AskForPercentageChoice()
			{
				return new AskForPercentageChoiceTipStepParametersBuilder();
			}
		}
	}
}
