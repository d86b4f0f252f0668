using Norbedor.PayClient.Model.Scanner;
using Norbedor.PayClient.Devices;
using Norbedor.PayClient.Modules;
using Norbedor.PayClient.Processes;
using Norbedor.PayClient.Transactions;

namespace Norbedor.PayClient
{
    /// <summary>
    /// Interface for the PaySDK POS Payment terminals.
    /// </summary>
    public interface IPosClient
    {
        /// <summary>
        /// Gets the state of the POS client.
        /// </summary> 
        ClientState State { get; }

        /// <summary>
        /// Connects to the POS terminal using the merchant credentials.
        /// </summary>
        /// <param name="merchantIdentifier">The merchant identifier.</param>
        /// <param name="merchantSecretKey">The secret key of the merchant</param>
        /// <param name="environment">The environment.</param>
        /// <param name="completed">The callback invoked when the connect and login operation has been completed.</param>        
        IProcess ConnectAndLogin(string merchantIdentifier, string merchantSecretKey, Environment environment, ConnectAndLoginCompleted completed);


        /// <summary>
        /// Disconnects this instance.
        /// </summary>
        /// <param name="completed">The callback invoked when the disconnect operation has been completed.</param>       
        IProcess Disconnect(DisconnectCompleted completed);

        /// <summary>
        /// Gets transaction module.
        /// </summary>
        /// <returns><see cref="ITransactionModule"/></returns>
        ITransactionModule GetTransactionModule();

        /// <summary>
        /// Gets offline transaction module.
        /// </summary>
        /// <returns><see cref="OfflineTransactionModule"/></returns>
        IOfflineTransactionModule GetOfflineTransactionModule();

        /// <summary>
        ///Gets device module.
        /// </summary>
        /// <returns><see cref="IDeviceModule"/></returns>
        IDeviceModule GetDeviceModule();

        /// <summary>
        /// Synchronizes the configuration. 
        /// </summary>        
        /// <param name="synchronizeConfigurationCompleted">The callback invoked when configuraiton synchronization operation completed.</param>
        IProcess SynchronizeConfiguration(SynchronizeConfigurationCompleted synchronizeConfigurationCompleted);

        /// <summary>
        /// Scans a barcode using particular device.
        /// </summary>
        /// <param name="device">The device to use for scanning.</param>
        /// <param name="startScanParameters">Scan parameters</param>
        /// <param name="scanUpdate">Called when a barcode scanning intermediate notification received.</param>
        /// <param name="scanCompleted">Called when a barcode scanner process is completed.</param>
        IAbortableProcess ScanBarcode(Device device, StartScanParameters startScanParameters, ScanBarcodeUpdate scanUpdate, ScanBarcodeCompleted scanCompleted);
    }
}
