/*
 * Serialised shape of a tip-amount step, with a suggested amount, a maximum tip and two
 * confirmation-screen flags. The file also holds the fluent builder that collects these settings.
 * Its Build passes the builder itself to TippingProcessStepParameters.
 */
using Newtonsoft.Json;
using Norbedor.PayClient.Model.Transactions.Process;

namespace Norbedor.PayClient.Transactions.Process.Steps
{
	public class AskForTip
	{
		[JsonProperty]
		public decimal? SuggestedAmount { get; set; }

		[JsonProperty]
		public bool? ShowAddTipConfirmationScreen { get; set; }

		[JsonProperty]
		public bool? ShowTotalAmountConfirmationScreen { get; set; }

		[JsonProperty]
		public decimal? MaxTipAmount { get; set; }

		public AskForTip()
		{
		}
	}

	public class AskForTipAmountStepParametersBuilder
	{
		/// <summary>
		/// The suggested and maximum amounts stay null unless their setters are called.
		/// </summary>
		internal decimal? _SuggestedAmount { get; private set; }

		/// <summary>
		/// The builder's flags are plain bools rather than nullable, so they always carry a value.
		/// With the constructor's defaults, the add-tip confirmation screen is on and the total
		/// confirmation screen is off unless changed.
		/// </summary>
		internal bool _ShowAddTipConfirmationScreen { get; private set; }

		internal bool _ShowTotalAmountConfirmationScreen { get; private set; }

		internal decimal? _MaxTipAmount { get; private set; }

		public AskForTipAmountStepParametersBuilder()
		{
			_ShowAddTipConfirmationScreen = true;
			_ShowTotalAmountConfirmationScreen = false;
		}

		public AskForTipAmountStepParametersBuilder SuggestedAmount(decimal suggestedAmount)
		{
			_SuggestedAmount = suggestedAmount;
			return this;
		}

		public AskForTipAmountStepParametersBuilder ShowAddTipConfirmationScreen(bool showAddTippConfirmationScreen)
		{
			_ShowAddTipConfirmationScreen = showAddTippConfirmationScreen;
			return this;
		}

		public AskForTipAmountStepParametersBuilder ShowTotalAmountConfirmationScreen(bool showTotalAmountConfirmationScreen)
		{
			_ShowTotalAmountConfirmationScreen = showTotalAmountConfirmationScreen;
			return this;
		}

		public AskForTipAmountStepParametersBuilder MaxTipAmount(decimal maxTipAmount)
		{
			_MaxTipAmount = maxTipAmount;
			return this;
		}

		/// <summary>
		/// Returns the concrete TippingProcessStepParameters type, whereas the other step builders
		/// return ProcessStepParameters.
		/// </summary>
		public TippingProcessStepParameters Build()
		{
			return new TippingProcessStepParameters(this);
		}
	}
}
