using System.Threading.Tasks;
using Norbedor.PayClient.P3.Async.EventArguments;
using Norbedor.PayClient.P3.Async.Results;

namespace Norbedor.PayClient.P3
{
    /// <summary>
    /// The event handler for response messages received from the P3 bridge.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The arguments for the received response message.</param>
    internal delegate void MessageEventHandler(object sender, ResponseEventArgs e);

    /// <summary>
    /// Bridge for the communication with the P3.
    /// </summary>
    internal interface IP3Bridge
    {
        /// <summary>
        /// Gets the state of the connection.
        /// </summary>
        ConnectionState ConnectionState { get; }

        /// <summary>
        /// Handles the login merchant response. 
        /// </summary>
        /// <value>
        /// Handling the login merchant response.
        /// </value>
        event MessageEventHandler OnLoginMerchantResponse;

        /// <summary>
        /// Handles the execute transaction response.
        /// </summary>
        /// <value>
        /// Handling the execute transaction response.
        /// </value>
        event MessageEventHandler OnExecuteTransactionResponse;

        /// <summary>
        /// Handles the execute transaction action.
        /// </summary>
        /// <value>
        /// Handling the execute transaction action.
        /// </value>
        event MessageEventHandler OnExecuteTransactionAction;

        /// <summary>
        /// Handles the execute transaction status update.
        /// </summary>
        /// <value>
        /// Handling the execute transaction status update.
        /// </value>
        event MessageEventHandler OnExecuteTransactionStatusUpdate;

        /// <summary>
        /// Handles the abort operation response.
        /// </summary>
        /// <value>
        /// Handling the abort operation response.
        /// </value>
        event MessageEventHandler OnAbortOperationResponse;

        /// <summary>
        /// Handles the get devices response.
        /// </summary>
        /// <value>
        /// Handling the get devices response.
        /// </value>
        event MessageEventHandler OnGetDevicesResponse;

        /// <summary>
        /// Handles the get transaction response.
        /// </summary>
        /// <value>
        /// Handling the get transaction response.
        /// </value>
        event MessageEventHandler OnGetTransactionResponse;
            
        /// <summary>
        /// Handles the query transactions response.
        /// </summary>
        /// <value>
        /// Handling the query transactions response.
        /// </value>
        event MessageEventHandler OnQueryTransactionsResponse;

        /// <summary>
        /// Handles the amend transaction response.
        /// </summary>
        /// <value>
        /// Handling the amend transaction response.
        /// </value>
        event MessageEventHandler OnAmendTransactionRespose;

        /// <summary>
        /// Handles the amend transaction status response.
        /// </summary>
        /// <value>
        /// Handling the amend transaction status response
        /// </value>
        event MessageEventHandler OnAmendTransactionStatusUpdate;

        /// <summary>
        /// Handles delete configuration response.
        /// </summary>
        /// <value>
        /// Handling delete configuration response
        /// </value>
        event MessageEventHandler OnDeleteOfflineConfigurationRespose;

        /// <summary>
        /// Handles delete stored transactions response.
        /// </summary>
        /// <value>
        /// Handling delete stored transaction response
        /// </value>
        event MessageEventHandler OnDeleteOfflineStoredTransactionsResponse;

        /// <summary>
        /// Handles SubmitSignature response
        /// </summary>
        event MessageEventHandler OnSubmitSignatureResponse;

        /// <summary>
        /// Handles synchronize configuration response
        /// </summary>
        event MessageEventHandler OnSynchronizeConfigurationResponse;

        /// <summary>
        /// Handles submit transactions batch response
        /// </summary>
        event MessageEventHandler OnSubmitTransactionsBatchResponse;

        /// <summary>
        /// Handles scan barcode response.
        /// </summary>
        event MessageEventHandler OnScanBarcodeResponse;

        /// <summary>
        /// Handles scan barcode update.
        /// </summary>
        event MessageEventHandler OnScanBarcodeUpdate;

        /// <summary>
        /// Starts connecting to the P3 bridge.
        /// </summary>
        /// <returns><see cref="Task"/> containing the result of the connection process.</returns>
        Task<P3ConnectDisconnectResult> Connect();

        /// <summary>
        /// Starts to disconnect from the P3 bridge.
        /// </summary>
        /// <returns><see cref="Task"/> containing the result of the disconnect process.</returns>
        Task<P3ConnectDisconnectResult> Disconnect();

        /// <summary>
        /// Sends a message to the P3 bridge.
        /// </summary>
        /// <param name="message">The message.</param>
        void SendMessage(string message);
    }
}
