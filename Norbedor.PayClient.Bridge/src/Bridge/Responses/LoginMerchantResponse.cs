namespace Norbedor.PayClient.Bridge.Responses
{
    using Norbedor.PayClient.Devices;
    using System.Collections.Generic;

    /// <summary>
    /// The response for the login merchant request.
    /// </summary>
    public class LoginMerchantResponse
    {
        /// <summary>
        /// Login information.
        /// </summary>
        public LoginMerchantResponseInformation Information { get; set; }

        /// <summary>
        /// List of devices.
        /// </summary>
        public List<Device> Devices { get; set; }
    }
}
