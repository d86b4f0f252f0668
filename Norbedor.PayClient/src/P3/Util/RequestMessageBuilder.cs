/*
 * Builds the outgoing request envelopes for PayServer. Each method creates one request payload
 * from its arguments and wraps it in a MasterRequestMessage whose Type names the operation, with
 * the Resource and Tag fixed when the builder was constructed. The builder keeps no other state
 * and never changes after construction, so its methods can be called in any order and as often as
 * needed. The signature and abort messages are the exceptions to the shared tag: each gets a fresh
 * GUID as its own Tag and carries the builder's Tag as ReferenceTag.
 */
using Norbedor.PayClient.Bridge.Requests;
using Norbedor.PayClient.Transactions;
using Norbedor.PayClient.Transactions.Actions;
using Norbedor.PayClient.Transactions.Process;
using System;
using Norbedor.PayClient.Impl.Bridge.Requests;
using Norbedor.PayClient.Model.Scanner;
using SignatureType = Norbedor.PayClient.Transactions.Actions.SignatureType;

namespace Norbedor.PayClient.P3.Util
{
    /// <summary>
    /// Builder to be used by all command classes
    /// </summary>
    class RequestMessageBuilder
    {
        /// <summary>
        /// Name of this session as a resource
        /// </summary>
        string Resource { get; }

        /// <summary>
        /// Tag used internally
        /// </summary>
        string Tag { get; }

        /// <summary>
        /// Initializes the builders internal values
        /// </summary>
        public RequestMessageBuilder(string resource, string tag)
        {
            // Both values are stored once and copied into every message this builder produces, so
            // all messages from one instance share the same Resource.
            Resource = resource;
            Tag = tag;
        }

        /// <summary>
        /// Builds a login merchant message
        /// </summary>
        public MasterRequestMessage BuildLoginMerchantRequestMessage(string merchantIdentifier,
            string merchantSecret,
            Environment environment)
        {
            // The merchant credentials and the environment are copied as given, with no checks;
            // the environment becomes the request's ProviderMode.
            var request = new LoginMerchantRequest
            {
                MerchantIdentifier = merchantIdentifier,
                MerchantSecret = merchantSecret,
                ProviderMode = environment,
            };

            // Only the LoginMerchantRequest slot is filled; the Type is LOGIN_MERCHANT_REQUEST so
            // the receiver knows which payload to read.
            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.LOGIN_MERCHANT_REQUEST,
                Tag = Tag,
                Resource = Resource,
                LoginMerchantRequest = request
            };
        }

        /// <summary>
        /// Builds and execute transaction message
        /// </summary>
        public MasterRequestMessage BuildExecuteTransactionRequest(TransactionMode transactionMode, TransactionParameters transactionParameters, TransactionProcessParameters processParameters)
        {
            // This overload sends process parameters and leaves AccountParameters and
            // SessionIdentifier unset.
            var request = new ExecuteTransactionRequest(transactionMode)
            {
                TransactionParameters = transactionParameters,
                ProcessParameters = processParameters
            };

            // All four execute-transaction overloads produce the same envelope shape and differ
            // only in which fields of the payload they fill.
            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.EXECUTE_TRANSACTION_REQUEST,
                Tag = Tag,
                Resource = Resource,
                ExecuteTransactionRequest = request
            };
        }
        /// <summary>
        /// Builds an execute transaction message
        /// </summary>
        public MasterRequestMessage BuildExecuteTransactionRequest(TransactionMode transactionMode, TransactionParameters transactionParameters, AccountParameters accountParameters)
        {
            // This overload carries account parameters instead of process parameters, alongside
            // the transaction parameters.
            var request = new ExecuteTransactionRequest(transactionMode)
            {
                TransactionParameters = transactionParameters,
                AccountParameters = accountParameters
            };

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.EXECUTE_TRANSACTION_REQUEST,
                Tag = Tag,
                Resource = Resource,
                ExecuteTransactionRequest = request
            };
        }

        /// <summary>
        /// Builds an execute transaction message
        /// </summary>
        public MasterRequestMessage BuildExecuteTransactionRequest(TransactionMode transactionMode, String sessionIdentifier, AccountParameters accountParameters)
        {
            // Mode is passed to the constructor and also assigned again in the initializer with
            // the same value, so the request ends up with the given mode either way. This overload
            // references an existing session by identifier and sends no TransactionParameters.
            var request = new ExecuteTransactionRequest(transactionMode)
            {
                Mode = transactionMode,
                SessionIdentifier = sessionIdentifier,
                AccountParameters = accountParameters
            };

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.EXECUTE_TRANSACTION_REQUEST,
                Tag = Tag,
                Resource = Resource,
                ExecuteTransactionRequest = request
            };
        }

        /// <summary>
        /// Builds an execute transaction message
        /// </summary>
        public MasterRequestMessage BuildExecuteTransactionRequest(string sessionIdentifier)
        {
            // Only resumes an existing session; ONLINE merely fills the constructor's required
            // mode.
            var request = new ExecuteTransactionRequest(TransactionMode.ONLINE)
            {
                SessionIdentifier = sessionIdentifier
            };

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.EXECUTE_TRANSACTION_REQUEST,
                Tag = Tag,
                Resource = Resource,
                ExecuteTransactionRequest = request
            };
        }
        

        /// <summary>
        /// Builds an amend transaction message
        /// </summary>
        public MasterRequestMessage BuildAmendTransactionRequest(TransactionMode transactionMode, TransactionParameters transactionParameters)
        {
            // The amend request is built with a parameterless constructor, so its Mode comes only
            // from this initializer.
            var request = new AmendTransactionRequest()
            {
                Mode = transactionMode,
                TransactionParameters = transactionParameters
            };

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.AMEND_TRANSACTION_REQUEST,
                Tag = Tag,
                Resource = Resource,
                AmendTransactionRequest = request
            };
        }

        /// <summary>
        /// Builds a submit signature message
        /// </summary>
        /// <returns>masterRequestMessage</returns>
        public MasterRequestMessage BuildSubmitSignatureRequestMessage(SignatureType type, string data)
        {
            // The signature type and data string are passed through unchanged.
            var request = new SubmitSignatureRequest()
            {
                Type = type,
                Data = data
            };

            // A new GUID is drawn on every call, so two signatures submitted from the same builder
            // get different Tags; ReferenceTag links each one back to the transaction tagged with
            // the builder's Tag.
            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.SUBMIT_SIGNATURE_REQUEST,
                Tag = Guid.NewGuid().ToString(),
                ReferenceTag = Tag,
                Resource = Resource,
                SubmitSignatureRequest = request
            };
        }

        /// <summary>
        /// Builds an abort message with no payload: only the envelope fields are set. Like the
        /// signature message it gets a fresh GUID Tag per call and points at the builder's Tag
        /// through ReferenceTag, so it refers to the operation started under that tag.
        /// </summary>
        public MasterRequestMessage BuildAbortRequestMessage()
        {
            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.ABORT_OPERATION_REQUEST,
                Tag = Guid.NewGuid().ToString(),
                ReferenceTag = Tag,
                Resource = Resource
            };
        }

        /// <summary>
        /// Builds a delete offline configuration message
        /// </summary>
        /// <returns>masterRequestMessage</returns>
        public MasterRequestMessage BuildDeleteOfflineConfigurationRequestMessage()
        {
            // Deleting the offline configuration needs no parameters, so an empty request object
            // fills the payload slot.
            var request = new GenericEmptyRequest();

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.DELETE_CONFIGURATION_REQUEST,
                Tag = Tag,
                Resource = Resource,
                DeleteConfigurationRequest = request
            };
        }

        /// <summary>
        /// Builds a delete offline stored transactions message
        /// </summary>
        /// <returns>masterRequestMessage</returns>
        public MasterRequestMessage BuildDeleteOfflineStoredTransactionsRequestMessage()
        {
            // Uses the same empty request type as the configuration delete; the two messages are
            // told apart only by their Type and the slot that holds the payload.
            var request = new GenericEmptyRequest();

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.DELETE_TRANSACTIONS_REQUEST,
                Tag = Tag,
                Resource = Resource,
                DeleteTransactionsRequest = request
            };
        }

        /// <summary>
        /// Builds an Get Devices message
        /// </summary>
        public MasterRequestMessage BuildGetDevicesRequestMessage()
        {
            // The device list request takes no arguments; each call creates a new request object.
            var request = new GetDevicesRequest();

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.GET_DEVICES_REQUEST,
                Tag = Tag,
                Resource = Resource,
                GetDevicesRequest = request
            };
        }

        /// <summary>
        /// Builds an Get Transaction Message
        /// </summary>
        public MasterRequestMessage BuildGetTransactionRequestMessage(string transactionIdentifier, TransactionMode transactionMode)
        {
            // The lookup is by transaction identifier, with the mode passed through to the
            // request.
            var request = new GetTransactionRequest
            {
                TransactionIdentifier = transactionIdentifier,
                Mode = transactionMode
            };

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.GET_TRANSACTION_REQUEST,
                Tag = Tag,
                Resource = Resource,
                GetTransactionRequest = request
            };
        }

        /// <summary>
        /// Builds an Query Transaction Message
        /// </summary>
        public MasterRequestMessage BuildQueryTransactionsRequestMessage(FilterParameters filterParameters, bool includeReceipts, int offset, int limit, TransactionMode transactionMode)
        {
            // The filter, receipt flag, offset, limit and mode are copied unchanged. Offset and
            // limit are not range-checked here, so a negative or zero value is sent as given; for
            // example offset 20 with limit 10 is sent as exactly those two numbers.
            var request = new QueryTransactionRequest
            {
                FilterParameters = filterParameters,
                IncludeReceipts = includeReceipts,
                Offset = offset,
                Limit = limit,
                Mode = transactionMode
            };

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.QUERY_TRANSACTIONS_REQUEST,
                Tag = Tag,
                Resource = Resource,
                QueryTransactionsRequest = request
            };
        }

        /// <summary>
        /// Builds a synchronize configuration message
        /// </summary>
        public MasterRequestMessage BuildSynchronizeConfigurationRequestMessage()
        {
            // Builds a configuration sync request that takes no arguments from the caller.
            var request = new SynchronizeConfigurationRequest();

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.SYNCHRONIZE_CONFIGURATION_REQUEST,
                Tag = Tag,
                Resource = Resource,
                SynchronizeConfigurationRequest = request
            };
        }

        /// <summary>
        /// Builds a batch submission
        /// </summary>
        /// <returns>masterRequestMessage</returns>
        public MasterRequestMessage BuildSubmitTransactionsBatchRequestMessage()
        {
            // The batch submission request is created empty; the builder adds no transactions to
            // it.
            var request = new SubmitTransactionsBatchRequest();

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.SUBMIT_TRANSACTIONS_BATCH_REQUEST,
                Tag = Tag,
                Resource = Resource,
                SubmitTransactionsBatchRequest = request
            };
        }

        /// <summary>
        /// Build a <see cref="MasterRequestMessage"/> for the scan barcode
        /// </summary>
        public MasterRequestMessage BuildScanBarcodeRequestMessage(StartScanParameters startScanParameters)
        {
            // The scan parameters are attached as given; the progress and result messages for a
            // scan arrive as separate message types.
            var request = new ScanBarcodeRequest
            {
                StartScanParameters = startScanParameters
            };

            return new MasterRequestMessage
            {
                Type = Bridge.MessageType.SCAN_BARCODE_REQUEST,
                Tag = Tag,
                Resource = Resource,
                ScanBarcodeRequest = request
            };
        }
    }
}
