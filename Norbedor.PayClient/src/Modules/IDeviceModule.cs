using Norbedor.PayClient.Processes;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// The device module.
    /// </summary>
    public interface IDeviceModule
    {
        /// <summary>
        /// Gets the devices.
        /// </summary>
        /// <param name="completed">The callback invoked when the devices have been retrieved.</param>
        IProcess GetDevices(GetDevicesCompleted completed);
    }
}
