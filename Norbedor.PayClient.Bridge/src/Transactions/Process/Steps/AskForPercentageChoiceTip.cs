/*
 * Serialised shape of a percentage-choice tipping step, which offers three percentages, a
 * total-confirmation flag and an optional custom tip. The file also holds the fluent builder that
 * collects these settings. Its Build passes the builder itself to
 * PercentageChoiceTippingProcessStepParameters, which copies the values.
 */
using Newtonsoft.Json;
using Norbedor.PayClient.Model.Transactions.Process;

namespace Norbedor.PayClient.Transactions.Process.Steps
{
	public class AskForPercentageChoiceTip
	{
		[JsonProperty]
		public decimal? Percentage1 { get; set; }

		[JsonProperty]
		public decimal? Percentage2 { get; set; }

		[JsonProperty]
		public decimal? Percentage3 { get; set; }

		[JsonProperty]
		public bool? ShowTotalAmountConfirmationScreen { get; set; }

		[JsonProperty]
		public AskForCustomTip Custom { get; set; }
	}

	public class AskForPercentageChoiceTipStepParametersBuilder
	{
		/// <summary>
		/// Unlike the other builder fields, these three have no underscore prefix;
		/// PercentageChoiceTippingProcessStepParameters reads them under these names.
		/// </summary>
		internal decimal? Percentage1 { get; private set; }

		internal decimal? Percentage2 { get; private set; }

		internal decimal? Percentage3 { get; private set; }

		internal bool? _ShowTotalAmountConfirmationScreen { get; private set; }

		internal AskForCustomTip.Builder _Custom { get; private set; }

		/// <summary>
		/// All three percentages are set in one call, so they are either all null or all set.
		/// </summary>
		public AskForPercentageChoiceTipStepParametersBuilder Percentages(decimal percentage1, decimal percentage2, decimal percentage3)
		{
			Percentage1 = percentage1;
			Percentage2 = percentage2;
			Percentage3 = percentage3;
			return this;
		}

		public AskForPercentageChoiceTipStepParametersBuilder ShowTotalAmountConfirmationScreen(bool showTotalAmountConfirmationScreen)
		{
			_ShowTotalAmountConfirmationScreen = showTotalAmountConfirmationScreen;
			return this;
		}

		/// <summary>
		/// Stores the builder itself, not a built tip; PercentageChoiceTippingProcessStepParameters
		/// calls its Build when the step parameters are created.
		/// </summary>
		public AskForPercentageChoiceTipStepParametersBuilder Custom(AskForCustomTip.Builder customBuilder)
		{
			_Custom = customBuilder;
			return this;
		}

		public ProcessStepParameters Build()
		{
			return new PercentageChoiceTippingProcessStepParameters(this);
		}
	}
}
