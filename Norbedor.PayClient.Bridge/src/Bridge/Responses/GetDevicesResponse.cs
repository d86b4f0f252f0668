namespace Norbedor.PayClient.Bridge.Responses
{
    using Norbedor.PayClient.Devices;
    using System.Collections.Generic;

    /// <summary>
    /// This response holds information for all the available endpoints registered in which a message can be sent.
    /// </summary>
    public class GetDevicesResponse
    {
        /// <summary>
        /// List of devices.
        /// </summary>
        public List<Device> Devices { get; set; }
    }
}
