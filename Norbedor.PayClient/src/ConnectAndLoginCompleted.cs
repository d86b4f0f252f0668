using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using System.Collections.Generic;

namespace Norbedor.PayClient
{
    /// <summary>
    /// Delegate invoked when the connect and login process has been completed successfully or with an error.
    /// </summary>
    /// <param name="devices">A list of devices associated with the user, only when ConnectAndLogin process succeeds.</param>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void ConnectAndLoginCompleted(List<Device> devices, Error error);
}
