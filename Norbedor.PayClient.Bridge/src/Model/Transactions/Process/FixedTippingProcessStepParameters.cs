/*
 * Holds a fixed tip percentage for a tipping process step, read from an
 * AskForFixedTipStepParametersBuilder. It also exposes a nested Builder that hands out a fresh
 * step builder for each supported tipping style. The step builder's Build calls the public
 * constructor, so the percentage is set once, when the parameters object is created.
 */
using Newtonsoft.Json;
using Norbedor.PayClient.Model.Transactions.Process.Steps;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Process;
using Norbedor.PayClient.Transactions.Process.Steps;

namespace Norbedor.PayClient.Model.Transactions.Process
{
	public class FixedTippingProcessStepParameters : ProcessStepParameters
	{
		/// <summary>
		/// Null when the builder's Percentage method was never called; with no setter, it can only
		/// be assigned in a constructor.
		/// </summary>
		internal decimal? Percentage { get; }

		private FixedTippingProcessStepParameters()
		{
		}

		public FixedTippingProcessStepParameters(AskForFixedTipStepParametersBuilder askForFixedTipStepParametersBuilder)
		{
			Percentage = askForFixedTipStepParametersBuilder._Percentage;
		}

		/// <summary>
		/// Each method returns a new, unconfigured step builder; nothing is shared between calls or
		/// with the enclosing parameters object.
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
