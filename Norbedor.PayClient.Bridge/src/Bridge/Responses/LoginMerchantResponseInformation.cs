namespace Norbedor.PayClient.Bridge.Responses
{
    /// <summary>
    /// Carries only the location string returned with a login.
    /// </summary>
    public class LoginMerchantResponseInformation
    {
        /// <summary>
        /// Merchant location information.
        /// </summary>
        public string Location { get; set; }
    }
}
