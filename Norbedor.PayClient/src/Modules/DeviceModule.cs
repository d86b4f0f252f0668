using System;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Services;
using Norbedor.PayClient.P3;

namespace Norbedor.PayClient.Modules
{
    /// <summary>
    /// Deliver all device discovery functions.
    /// Use it to discover local or remote Norbedor PIN-pads.
    /// </summary>
    /// <see cref="IDeviceModule" />
    class DeviceModule : IDeviceModule
    {
        /// <summary>
        /// A weak reference, so this module does not keep the bridge alive.
        /// </summary>
        WeakReference P3Bridge { get; }

        /// <summary>
        /// Constructs a DeviceModule instance.
        /// </summary>
        internal DeviceModule(IP3Bridge p3Bridge)
        {
            P3Bridge = new WeakReference(p3Bridge);
        }

        /// <summary>
        /// Starts inventory discovery process that collects all devices being
        /// paired with this PayServer node.
        /// </summary>
        public IProcess GetDevices(GetDevicesCompleted completedCallback)
        {
            // If the bridge has been collected, Target is null and the service receives a null
            // bridge.
            var process = new GetDevicesProcess(new GetDevicesService(P3Bridge.Target as IP3Bridge)
            {
                OnGetDevicesCompleted = completedCallback
            });

            // The process starts before it is returned, so completion may fire before the caller
            // holds the process.
            process.Start();
            return process;
        }
    }
}
