/*
 * Connects the bridge and, only if the connection succeeds, starts the merchant login service on
 * the same background task. A failed connection is reported straight to the connect-and-login
 * callback with no device list, and the login service is never started.
 */
using System.Threading.Tasks;
using NLog;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.Results;
using Norbedor.PayClient.Services;

namespace Norbedor.PayClient.Processes
{
    class LoginMerchantProcess : IProcess
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private LoginMerchantService LoginMerchantService { get; }
        private IP3Bridge P3Bridge { get; }
        private ConnectAndLoginCompleted OnConnectAndLoginCompleted { get; }

        public LoginMerchantProcess(IP3Bridge p3Bridge, LoginMerchantService loginMerchantService, ConnectAndLoginCompleted completed)
        {
            LoginMerchantService = loginMerchantService;
            P3Bridge = p3Bridge;
            OnConnectAndLoginCompleted = completed;
        }

        public void Start()
        {
            Task.Factory.StartNew(Internal_Start);
        }

        private void Internal_Start()
        {
            Task<P3ConnectDisconnectResult> connectTask = P3Bridge.Connect();
            // Blocks the queued task, not the caller, until the connect attempt completes.
            connectTask.Wait();
            P3ConnectDisconnectResult connectResult = connectTask.Result;

            if (connectResult.IsConnected)
            {
                Logger.Info("Connected to P3_WEB, Logging in...");
                // The login outcome reaches the caller through the service's own completion
                // handler; this process reports only connection failures itself.
                LoginMerchantService.Start();
            }
            else
            {
                Logger.Info("Could not connect to P3_WEB");
                // Devices are null because no login was attempted; the error comes from the
                // connect result.
                OnConnectAndLoginCompleted?.Invoke(null, connectResult.Error);
            }
        }
    }
}
