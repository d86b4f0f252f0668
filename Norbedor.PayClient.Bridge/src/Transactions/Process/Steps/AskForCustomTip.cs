/*
 * Describes an optional custom-tip entry within a tipping step. A nested fluent Builder collects
 * the three values, and its Build copies them into a new AskForCustomTip. Any value never set on
 * the builder stays null on the result.
 */
using Newtonsoft.Json;

namespace Norbedor.PayClient.Transactions.Process.Steps
{
	public class AskForCustomTip
	{
		/// <summary>
		/// JsonProperty marks each property explicitly for Json.NET serialisation.
		/// </summary>
		[JsonProperty]
		public decimal? SuggestedAmount { get; set; }

		[JsonProperty]
		public decimal? MaxTipAmount { get; set; }

		[JsonProperty]
		public decimal? MaxTipPercentage { get; set; }

		public class Builder
		{
			internal decimal? _SuggestedAmount { get; private set; }

			internal decimal? _MaxTipAmount { get; private set; }

			internal decimal? _MaxTipPercentage { get; private set; }

			public AskForCustomTip.Builder SuggestedAmount(decimal suggestedAmount)
			{
				_SuggestedAmount = suggestedAmount;
				return this;
			}

			public AskForCustomTip.Builder MaxTipAmount(decimal maxTipAmount)
			{
				_MaxTipAmount = maxTipAmount;
				return this;
			}

			public AskForCustomTip.Builder MaxTipPercentage(decimal maxTipPercentage)
			{
				_MaxTipPercentage = maxTipPercentage;
				return this;
			}

			/// <summary>
			/// Each call creates a fresh object, so one builder can be built more than once, and
			/// later setter calls do not change objects already built.
			/// </summary>
			public AskForCustomTip Build()
			{
				return new AskForCustomTip()
				{
					SuggestedAmount = _SuggestedAmount,
					MaxTipAmount = _MaxTipAmount,
					MaxTipPercentage = _MaxTipPercentage
				};
			}
		}
	}
}
