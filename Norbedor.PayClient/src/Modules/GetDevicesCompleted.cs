using System.Collections.Generic;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// Delegate invoked when the GetDevices has been completed successfully or with an error.
    /// </summary>
    /// <param name="devices">A list of connected devices associated with pos client.</param>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void GetDevicesCompleted(List<Device> devices, Error error);
}
