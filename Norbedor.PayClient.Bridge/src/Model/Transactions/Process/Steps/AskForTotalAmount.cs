namespace Norbedor.PayClient.Model.Transactions.Process.Steps
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// Step payload for asking the total amount. Every member is nullable, so a value that is not
    /// set stays null rather than taking a default.
    /// </summary>
    public class AskForTotalAmount
    {
        /// <summary>
        /// Initial suggested amount for the tip.
        /// </summary>
        [JsonProperty]
        public decimal? SuggestedAmount { set; get; }
        /// <summary>
        /// Wether or not we display the confirmation screen with the total amount after the user entered his/her tips.
        /// </summary>
        [JsonProperty]
        public bool? ShowAddTipConfirmationScreen { set; get; }

        /// <summary>
        /// Wether or not we display the confirmation screen with the total amount after the user entered his/her tips.
        /// </summary>
        [JsonProperty]
        public bool? ShowTotalAmountConfirmationScreen { set; get; }

        /// <summary>
        /// Option to restrict the maximum tip amount permissible (optional).
        /// </summary>
        [JsonProperty]
        public decimal? MaxTipAmount { set; get; }
    }
}
