/*
 * Entry point of the payment client: it owns one WebSocket connection wrapped in a single
 * P3Bridge, and every module and service it creates shares that bridge. Each operation builds a
 * service that formats a request and listens for its reply on the bridge. The service is wrapped
 * in a process, which is started at once and returned to the caller as a handle. Results arrive
 * only through the callbacks passed in, not through return values. Connection state is read live
 * from the bridge rather than stored here.
 */
using System.Threading.Tasks;
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Bridge.Responses;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Model.Scanner;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.P3;
using Norbedor.PayClient.P3.Async.EventArguments;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Services;
using Norbedor.PayClient.Services.Wrapper;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Actions;
using Norbedor.PayClient.Transactions.Process;
using Environment = Norbedor.PayClient.Environment;

namespace Norbedor.PayClient
{
	public class PosClient : IPosClient
	{
		private P3Bridge P3Bridge { get; }

		private ITransactionModule TransactionModule { get; }

        private IDeviceModule DeviceModule { get; }

		private IOfflineTransactionModule OfflineTransactionModule { get; }

		/// <summary>
		/// Derived on every read from the bridge's connection state: INITIALIZED and CONNECTED pass
		/// through, and a missing bridge or any other state reads as DISCONNECTED.
		/// </summary>
		public ClientState State
		{
			get
			{
				if (P3Bridge == null)
				{
					return ClientState.DISCONNECTED;
				}
				switch (P3Bridge.ConnectionState)
				{
					case ConnectionState.INITIALIZED:
						return ClientState.INITIALIZED;
					case ConnectionState.CONNECTED:
						return ClientState.CONNECTED;
					case ConnectionState.DISCONNECTED:
						return ClientState.DISCONNECTED;
					default:
						return ClientState.DISCONNECTED;
				}
			}
		}

		public PosClient(string host, int port)
		{
			var connection = new WebSocketSharpWrapper(host, port);

			P3Bridge = new P3Bridge(connection);

			// All three modules get this same bridge, so their requests and replies travel over
			// the single connection opened above.
			TransactionModule = new TransactionModule(P3Bridge);
			OfflineTransactionModule = new OfflineTransactionModule(P3Bridge);
			DeviceModule = new DeviceModule(P3Bridge);
		}

		public IProcess ConnectAndLogin(string merchantIdentifier, string merchantSecretKey, Environment environment, ConnectAndLoginCompleted completed)
		{
            // The same completion callback is handed to the service here and to the process below.
            var loginMerchantService = new LoginMerchantService(P3Bridge, merchantIdentifier, merchantSecretKey, environment)
                                       {
                                           OnConnectAndLoginCompleted = completed
                                       };


			var loginMerchantProcess = new LoginMerchantProcess(P3Bridge, loginMerchantService, completed);
			loginMerchantProcess.Start();

			return loginMerchantProcess;
		}

		public IProcess Disconnect(DisconnectCompleted completed)
		{
			var process = new DisconnectProcess(P3Bridge, completed);

			process.Start();

			return process;
		}

		/// <summary>
		/// Returns the instance built in the constructor, so repeated calls give the same module.
		/// </summary>
		public ITransactionModule GetTransactionModule()
		{
			return TransactionModule;
		}

        public IDeviceModule GetDeviceModule()
        {
            return DeviceModule;
        }

		public IOfflineTransactionModule GetOfflineTransactionModule()
		{
			return OfflineTransactionModule;
		}

		public IProcess SynchronizeConfiguration(SynchronizeConfigurationCompleted synchronizeConfigurationCompleted)
		{
		    var configurationService = new SynchronizeConfigurationService(P3Bridge)
		    {
		        OnSynchronizationCompleted = synchronizeConfigurationCompleted
		    };

		    var process = new SynchronizeConfigurationProcess(configurationService);
            process.Start();

		    return process;
		}

	    public IAbortableProcess ScanBarcode(Device device, StartScanParameters startScanParameters, ScanBarcodeUpdate scanUpdate,
	        ScanBarcodeCompleted scanCompleted)
        {
	        // The device must not be null, since its Resource is read here; that resource becomes
	        // the target of the scan request.
	        var service = new ScanBarcodeService(P3Bridge, device.Resource, startScanParameters);

            service.OnScanBarcodeCompleted = scanCompleted;
            service.OnScanBarcodeUpdate = scanUpdate;

            var process = new ScanBarcodeProcess(service);
	        process.Start();

	        return process;
	    }
	}

    /// <summary>
    /// Process wrapper whose Start hands the service's Start to a thread-pool task, so Start
    /// returns without waiting for the request to be sent.
    /// </summary>
    class SynchronizeConfigurationProcess : IProcess
    {
        private SynchronizeConfigurationService SynchronizeConfigurationService { get; set; }

        public SynchronizeConfigurationProcess(SynchronizeConfigurationService configurationService)
        {
            SynchronizeConfigurationService = configurationService;
        }

        public void Start()
        {
            Task.Factory.StartNew(() =>
            {
                SynchronizeConfigurationService.Start();
            });
        }
    }
}
