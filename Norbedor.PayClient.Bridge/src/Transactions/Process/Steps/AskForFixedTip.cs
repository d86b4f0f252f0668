/*
 * Serialised form of a fixed-tip step holding one percentage. The file also holds the fluent
 * builder whose Build wraps that percentage in FixedTippingProcessStepParameters.
 */
using Newtonsoft.Json;
using Norbedor.PayClient.Model.Transactions.Process;

namespace Norbedor.PayClient.Transactions.Process.Steps
{
	public class AskForFixedTip
	{
		[JsonProperty]
		public decimal? Percentage { get; set; }
	}

	public class AskForFixedTipStepParametersBuilder
	{
		internal decimal? _Percentage { get; private set; }

		public AskForFixedTipStepParametersBuilder Percentage(decimal percentage)
		{
			_Percentage = percentage;
			return this;
		}

		/// <summary>
		/// The declared return type is the base ProcessStepParameters, though the object created is
		/// always FixedTippingProcessStepParameters.
		/// </summary>
		public ProcessStepParameters Build()
		{
			return new FixedTippingProcessStepParameters(this);
		}
	}
}
