/*
 * Runs a bridge disconnect away from the caller's thread and turns the connection state the bridge
 * reports afterwards into a single completion callback.
 */
using System;
using System.Threading.Tasks;
using NLog;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.Results;

namespace Norbedor.PayClient.Processes
{
    /// <summary>
    /// Disconnects the bridge on a background task and reports success or a PAYCLIENT_ERROR_DISCONNECTING_FROM_PAYSERVER error
    /// once.
    /// </summary>
    class DisconnectProcess : IProcess
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private IP3Bridge P3Bridge { get; }
        /// <summary>
        /// May be null; both branches call it through ?.Invoke, so with no callback the result is
        /// only logged.
        /// </summary>
        private DisconnectCompleted OnDisconnectCompleted { get; }

        public DisconnectProcess(IP3Bridge p3Bridge, DisconnectCompleted completed)
        {
            P3Bridge = p3Bridge;
            OnDisconnectCompleted = completed;
        }

        public void Start()
        {
            // Start returns at once; the blocking wait in Internal_Start happens on the queued
            // task, not on the caller's thread.
            Task.Factory.StartNew(Internal_Start);
        }

        private void Internal_Start()
        {
            Task<P3ConnectDisconnectResult> disconnectTask = P3Bridge.Disconnect();
            // Wait blocks this task until the bridge finishes disconnecting; if the bridge task
            // faults, Wait throws an AggregateException inside the queued task and neither
            // callback branch runs.
            disconnectTask.Wait();
            P3ConnectDisconnectResult disconnectResult = disconnectTask.Result;

            // It's not exptected to happen, but if disconnect actually fails, we'll inform the client
            if (disconnectResult.IsConnected)
            {
                Logger.Warn("Disconnect failed, still connected");
                // Only the error type is set here; the message fields are left at their defaults.
                OnDisconnectCompleted?.Invoke(new Error
                {
                    Type = ErrorType.PAYCLIENT_ERROR_DISCONNECTING_FROM_PAYSERVER,
                });
            }
            else
            {
                Logger.Info("Disconnect was successful");
                OnDisconnectCompleted?.Invoke(null);
            }
        }
    }
}
