using System;
using Norbedor.PayClient.Bridge.Responses;
using Norbedor.PayClient.Errors;
using Norbedor.PayClient.P3.Async.EventArguments;
using Norbedor.PayClient.P3.Async.Results;
using Norbedor.PayClient.P3.Util;
using Norbedor.PayClient.Services.Wrapper;
using NLog;
using System.Threading.Tasks;

namespace Norbedor.PayClient.P3
{
    /// <summary>
    /// The Bridge to the P3 Client. Implements the IP3Bridge interface
    /// </summary>
    class P3Bridge : IP3Bridge
    {
        /// <summary>
        /// Static and public, so every P3Bridge instance writes to the same NLog logger named after
        /// this class.
        /// </summary>
        public static Logger Logger = LogManager.GetCurrentClassLogger();

        public event MessageEventHandler OnLoginMerchantResponse;

        public event MessageEventHandler OnExecuteTransactionResponse;

        public event MessageEventHandler OnExecuteTransactionAction;

        public event MessageEventHandler OnExecuteTransactionStatusUpdate;

        public event MessageEventHandler OnGetDevicesResponse;

        public event MessageEventHandler OnGetTransactionResponse;

        public event MessageEventHandler OnAbortOperationResponse;

        public event MessageEventHandler OnQueryTransactionsResponse;

        public event MessageEventHandler OnAmendTransactionRespose;

        public event MessageEventHandler OnAmendTransactionStatusUpdate;

        public event MessageEventHandler OnDeleteOfflineConfigurationRespose;

        public event MessageEventHandler OnDeleteOfflineStoredTransactionsResponse;

        public event MessageEventHandler OnSubmitSignatureResponse;

        public event MessageEventHandler OnSynchronizeConfigurationResponse;

        public event MessageEventHandler OnSubmitTransactionsBatchResponse;

        public event MessageEventHandler OnScanBarcodeResponse;

        public event MessageEventHandler OnScanBarcodeUpdate;

        /// <summary>
        /// The state the client is currently in.
        /// Will most commonly be in the Connected or Disconnected state.
        /// </summary>
        public ConnectionState ConnectionState { get; private set; }

        /// <summary>
        /// Used to process responses into a message format
        /// </summary>
        ResponseMessageProcessor ResponseMessageProcessor { get; }

        /// <summary>
        /// Service for the web socket implementation.
        /// </summary>
        IWebSocketWrapper WebSocket { get; }

        /// <summary>
        /// Initializes this instance and sets the connection to the Initialized state.
        /// </summary>
        public P3Bridge(IWebSocketWrapper webSocketWrapper)
        {
            WebSocket = webSocketWrapper;
            
            //Setting up all event handlsers that are permanently needed
            WebSocket.OnMessage = WebSocket_OnMessage;
            // These three handlers are the defaults; Connect and Disconnect swap in their own for
            // the duration of a call and then put these back.
            WebSocket.OnError = WebSocket_OnError;
            WebSocket.OnClosed = WebSocket_OnClosed;

            // INITIALIZED here and again after Disconnect finishes, so CONNECTED is only ever set
            // by a successful open.
            ConnectionState = ConnectionState.INITIALIZED;
            ResponseMessageProcessor = new ResponseMessageProcessor();
        }

        /// <summary>
        /// Starts an connection attempt to the PayServer
        /// </summary>
        public Task<P3ConnectDisconnectResult> Connect()
        {
            Logger.Info("Connecting to P3_WEB");
            var tcs = new TaskCompletionSource<P3ConnectDisconnectResult>();

            // A second Connect on a live socket completes at once with an error result instead of
            // opening again; the returned task is never faulted.
            if (WebSocket.IsAlive()) //If we are already connected
            {
                Logger.Info("Already connected");

                tcs.SetResult(new P3ConnectDisconnectResult(false, new Error
                {
                    Type = ErrorType.PAYCLIENT_ALREADY_CONNECTED_TO_PAYSERVER,
                    Message =
                        "ConnectAndLogin was already called on this connection!",
                    DeveloperMessage =
                        "ConnectAndLogin should be used once for each PosClient instance!"
                }));
                return tcs.Task;
            }

            //Setting up the connection opened event handler
            WebSocket.OnOpened = () =>
            {
                // This handler completes the task; TrySetResult leaves a task that another event
                // of the same attempt completed first as it is.
                Logger.Debug("Connection Established");
                tcs.TrySetResult(new P3ConnectDisconnectResult(true, null));

                // The state is set after the task result, so a continuation that runs
                // synchronously may still see the previous state.
                PropagateConnectionStateChange(ConnectionState.CONNECTED);
            };

            //Setting up the exception handler for connecting
            WebSocket.OnError = (exception, errorInfo) =>
            {
                // While a connect is pending, socket errors resolve the task rather than reaching
                // the response events.
                Logger.Debug("Connection Failed");

                var error =
                    new P3ConnectDisconnectResult(false,
                        new Error
                        {
                            Type =
                                ErrorType.PAYCLIENT_ERROR_CONNECTING_TO_PAYSERVER,
                            Message = errorInfo,
                            DeveloperMessage = exception.Message
                        });
                // The task may already be complete, for example if an error follows a successful
                // open before the handlers are restored, or a close follows this error; an error
                // after a successful open goes on to the response events.
                if (!tcs.TrySetResult(error) && tcs.Task.Result.IsConnected)
                {
                    WebSocket_OnError(exception, errorInfo);
                }
            };

            // websocket-sharp reports a refused or failed connect as a close, not as an error.
            WebSocket.OnClosed = (code, reason) =>
            {
                Logger.Debug("Connection Failed");
                tcs.TrySetResult(new P3ConnectDisconnectResult(false, new Error
                {
                    Type = ErrorType.PAYCLIENT_ERROR_CONNECTING_TO_PAYSERVER,
                    Message = reason,
                    DeveloperMessage = "Closed with code " + code
                }));
            };

            // Handlers are assigned before Open so an immediate open, error or close event is not
            // missed.
            WebSocket.Open();

            // Runs after either outcome and restores the permanent error and close handlers, so
            // later errors and closes go back to the response events.
            tcs.Task.ContinueWith(task=>
            {
                //Removing the event handler, if any of the other Connect functions are called it will be replaced
                WebSocket.OnOpened = null;
                //Replacing the event handler
                WebSocket.OnError = WebSocket_OnError;
                WebSocket.OnClosed = WebSocket_OnClosed;
            });

            return tcs.Task;
        }

        /// <summary>
        /// Disconnects the client from the PayServer asynchronously
        /// </summary>
        public Task<P3ConnectDisconnectResult> Disconnect()
        {
            var tcs = new TaskCompletionSource<P3ConnectDisconnectResult>();

            // Disconnecting when not connected completes at once with no error and leaves the
            // state unchanged.
            if (WebSocket == null || !WebSocket.IsAlive())
            {
                tcs.SetResult(new P3ConnectDisconnectResult(false, null));
                return tcs.Task;
            }

            // While this handler is set, WebSocket_OnClosed is bypassed, so a requested close is
            // not reported as a server termination.
            WebSocket.OnClosed = (code, reason) =>
            {
                Logger.Debug("Disconnection successful");
                // IsConnected false means the close succeeded; the error path uses true because
                // the socket is taken to still be open.
                // An error event may have completed the task first; the state still changes.
                tcs.TrySetResult(new P3ConnectDisconnectResult(false, null));

                PropagateConnectionStateChange(ConnectionState.DISCONNECTED);

            };
            WebSocket.OnError = (exception, errorInfo) =>
            {
                Logger.Debug("Error Disconnecting from Payserver");
                var error =
                     new P3ConnectDisconnectResult(true, new Error
                     {
                         Type = ErrorType.PAYCLIENT_ERROR_DISCONNECTING_FROM_PAYSERVER,
                         Message = errorInfo,
                         DeveloperMessage = exception.Message
                     });
                tcs.TrySetResult(error);
            };
       

            Logger.Debug("Disconnecting");

            // The reason text goes to the server in the close frame.
            WebSocket.Close("Client Closed Gracefully");

            // After any outcome the state ends as INITIALIZED, overwriting the DISCONNECTED set
            // above, so the bridge can Connect again.
            tcs.Task.ContinueWith(task=>
            {
                //Replace the event handlers
                WebSocket.OnClosed = WebSocket_OnClosed;
                WebSocket.OnError = WebSocket_OnError;

                PropagateConnectionStateChange(ConnectionState.INITIALIZED);

            });

            return tcs.Task;
        }

        /// <summary>
        /// Send a message, if there is a client connected.
        /// Otherwise propagates a not connected error.
        /// </summary>
        public void SendMessage(string message)
        {
            // Sending while disconnected never throws; the failure reaches every response event as
            // a PAYCLIENT_NOT_CONNECTED_TO_PAYSERVER error.
            if (WebSocket == null || !WebSocket.IsAlive())
            {
                Logger.Debug("Not connected to the PayServer");
                CreateAndPropogateError("Not connected to the PayServer", "Not connected to the PayServer",
                    ErrorType.PAYCLIENT_NOT_CONNECTED_TO_PAYSERVER);
                return;
            }

            Logger.Debug("Sending message");
            WebSocket.SendMessage(message);
        }

        //Socket Callbacks

        /// <summary>
        /// Gets called by the internal service when a WebSocket Error happens
        /// </summary>
        void WebSocket_OnError(Exception exception, string errorInfo)
        {
            Logger.Debug("WebSocket encountered an error");
            // The errorInfo text is dropped; only the exception's message and stack trace are
            // forwarded.
            CreateAndPropogateError(exception, ErrorType.PAYCLIENT_CONNECTION_ERROR);
        }

        /// <summary>
        /// Gets called by the internal service when the WebSocket is terminating
        /// </summary>
        void WebSocket_OnClosed(ushort code, string reason)
        {
            // Only a close while CONNECTED counts as a server-side termination; closes during
            // connecting or after Disconnect stay silent.
            if (ConnectionState == ConnectionState.CONNECTED)
            {
                Logger.Debug("WebSocket was closed on remote end");
                CreateAndPropogateError(reason, "The connection was terminated on the PayServer",
                                    ErrorType.PAYCLIENT_CONNECTION_TERMINATED_UNEXPECTEDLY);
                // The state is set after the error is raised, so handlers of that error still see
                // CONNECTED.
                PropagateConnectionStateChange(ConnectionState.DISCONNECTED);
            }
        }

        /// <summary>
        /// Gets called by the internal service when a Message is received
        /// </summary>
        void WebSocket_OnMessage(string message)
        {
            // The raw message is logged in full at Debug level.
            Logger.Debug("Received message:{0}", message);
            try
            {
                // Any parse failure, and any exception from an event handler called below, ends up
                // as a PAYCLIENT_ERROR_PROCESSING_JSON error.
                MasterResponseMessage responseMessage = ResponseMessageProcessor.ProcessResponse(message);
                ResponseEventArgs eventArgs = new ResponseEventArgs(responseMessage);
                // A null result from the processor, such as for a "null" payload, throws here and
                // is reported the same way.
                PropogateMessage(eventArgs, responseMessage.Type);
            }
            catch (Exception e)
            {
                CreateAndPropogateError(e, ErrorType.PAYCLIENT_ERROR_PROCESSING_JSON);
            }
        }

        /// <summary>
        /// Each response type goes to exactly one event; ERROR messages fan out to all response
        /// events instead.
        /// </summary>
        void PropogateMessage(ResponseEventArgs eventArgs, Bridge.MessageType type)
        {
            switch (type)
            {
                case Bridge.MessageType.ERROR:
                    PropogateError(eventArgs.ResponseMessage.Error);
                    break;
                case Bridge.MessageType.LOGIN_MERCHANT_RESPONSE:
                    OnLoginMerchantResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.EXECUTE_TRANSACTION_UPDATE:
                    OnExecuteTransactionStatusUpdate?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.EXECUTE_TRANSACTION_RESPONSE:
                    OnExecuteTransactionResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.EXECUTE_TRANSACTION_ACTION:
                    OnExecuteTransactionAction?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.ABORT_OPERATION_RESPONSE:
                    OnAbortOperationResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.GET_DEVICES_RESPONSE:
                    OnGetDevicesResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.GET_TRANSACTION_RESPONSE:
                    OnGetTransactionResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.QUERY_TRANSACTIONS_RESPONSE:
                    OnQueryTransactionsResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.AMEND_TRANSACTION_RESPONSE:
                    OnAmendTransactionRespose?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.AMEND_TRANSACTION_UPDATE:
                    OnAmendTransactionStatusUpdate?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.DELETE_CONFIGURATION_RESPONSE:
                    OnDeleteOfflineConfigurationRespose?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.DELETE_TRANSACTIONS_RESPONSE:
                    OnDeleteOfflineStoredTransactionsResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.SUBMIT_SIGNATURE_RESPONSE:
                    OnSubmitSignatureResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.SYNCHRONIZE_CONFIGURATION_RESPONSE:
                    OnSynchronizeConfigurationResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.SUBMIT_TRANSACTIONS_BATCH_RESPONSE:
                    OnSubmitTransactionsBatchResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.SCAN_BARCODE_RESPONSE:
                    OnScanBarcodeResponse?.Invoke(this, eventArgs);
                    break;
                case Bridge.MessageType.SCAN_BARCODE_UPDATE:
                    OnScanBarcodeUpdate?.Invoke(this, eventArgs);
                    break;
                    
                // Request types coming back from the server, and unknown types, are ignored
                // without an error.
                case Bridge.MessageType.LOGIN_MERCHANT_REQUEST:
                case Bridge.MessageType.EXECUTE_TRANSACTION_REQUEST:
                case Bridge.MessageType.SUBMIT_SIGNATURE_REQUEST:
                case Bridge.MessageType.AMEND_TRANSACTION_REQUEST:
                case Bridge.MessageType.DELETE_CONFIGURATION_REQUEST:
                case Bridge.MessageType.DELETE_TRANSACTIONS_REQUEST:
                case Bridge.MessageType.GET_DEVICES_REQUEST:
                case Bridge.MessageType.GET_TRANSACTION_REQUEST:
                case Bridge.MessageType.ABORT_OPERATION_REQUEST:
                case Bridge.MessageType.QUERY_TRANSACTIONS_REQUEST:
                case Bridge.MessageType.SYNCHRONIZE_CONFIGURATION_REQUEST:
                case Bridge.MessageType.SUBMIT_TRANSACTIONS_BATCH_REQUEST:
                case Bridge.MessageType.SCAN_BARCODE_REQUEST:
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates an Error Event
        /// </summary>
        void CreateAndPropogateError(Exception e, ErrorType type)
        {
            Error error = new Error
            {
                DeveloperMessage = e.StackTrace,
                Message = e.Message,
                Type = type
            };

            PropogateError(error);
        }

        void CreateAndPropogateError(string message, string developerInfo, ErrorType type)
        {
            var error = new Error
            {
                Type = type,
                DeveloperMessage = developerInfo,
                Message = message
            };

            PropogateError(error);
        }

        /// <summary>
        /// Creates Error messages for all active message event registers
        /// </summary>
        void PropogateError(Error error)
        {
            // One error is raised on every response event, since it cannot be tied to one pending
            // request.
            ResponseEventArgs eventargs = new ResponseEventArgs(error);

          // The update and action events are left out, so subscribers only to those never get
          // errors.
          OnLoginMerchantResponse?.Invoke(this, eventargs);
          OnExecuteTransactionResponse?.Invoke(this, eventargs);
          OnAmendTransactionRespose?.Invoke(this, eventargs);
          OnGetDevicesResponse?.Invoke(this, eventargs);
          OnGetTransactionResponse?.Invoke(this, eventargs);
          OnAbortOperationResponse?.Invoke(this, eventargs);
          OnQueryTransactionsResponse?.Invoke(this, eventargs);
          OnSubmitSignatureResponse?.Invoke(this, eventargs);
          OnSynchronizeConfigurationResponse?.Invoke(this, eventargs);
          OnSubmitTransactionsBatchResponse?.Invoke(this, eventargs);
          OnScanBarcodeResponse?.Invoke(this, eventargs);
          OnDeleteOfflineConfigurationRespose?.Invoke(this, eventargs);
          OnDeleteOfflineStoredTransactionsResponse?.Invoke(this, eventargs);
        }

        /// <summary>
        /// Sets the new Connection State.
        /// </summary>
        void PropagateConnectionStateChange(ConnectionState state)
        {
            ConnectionState = state;
        }
    }
}
