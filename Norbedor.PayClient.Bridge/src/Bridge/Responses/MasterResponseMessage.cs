namespace Norbedor.PayClient.Bridge.Responses
{
    using System;
    using Newtonsoft.Json;
    using Norbedor.PayClient.Errors;
    using Norbedor.PayClient.Bridge.Updates;
    using Norbedor.PayClient.Bridge.Actions;

    /// <summary>
    /// A master response message which holds all information about 
    /// the execution result of a specific operation. This class 
    /// composes all possible responses which can be returned from 
    /// the Bridge. The Response is broken down into its components rather 
    /// than a generic container to facilitate its serialization across 
    /// multiple platforms.
    /// </summary>
    public class MasterResponseMessage
    {
        /// <summary>
        /// The version of the client library.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The status of the operation.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Status Status { get; set; }

        /// <summary>
        /// The response message type.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MessageType Type { get; set; }

        /// <summary>
        /// A tag which can be provided by the Merchant using the service to provide unique identification of a specific request.
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// A tracking tag provided by the service responding to the request.
        /// </summary>
        public string ReferenceTag { get; set; }

        /// <summary>
        /// The source of the response.
        /// </summary>
        public string Resource { get; set; }

        /// <summary>
        /// Contains information in case of error.
        /// </summary>
        public Error Error { get; set; }

        /// <summary>
        /// The response for the login merchant request..
        /// </summary>
        public LoginMerchantResponse LoginMerchantResponse { get; set; }

        /// <summary>
        /// The response for the execute transaction request.
        /// </summary>
        public GenericTransactionResponse ExecuteTransactionResponse { get; set; }

        /// <summary>
        /// The transaction update for the execute transaction request.
        /// </summary>
        public GenericTransactionUpdate ExecuteTransactionUpdate { get; set; }

        /// <summary>
        /// The boxed action request to perform as a response to a running operation.
        /// </summary>
        public GenericTransactionAction ExecuteTransactionAction { get; set; }

        /// <summary>
        /// The abort operation information.
        /// </summary>
        public AbortOperationResponse AbortOperationResponse { get; set; }

        /// <summary>
        /// The response for the get devices request..
        /// </summary>
        public GetDevicesResponse GetDevicesResponse { get; set; }

        /// <summary>
        /// The response for the get transaction request.
        /// </summary>
        public GetTransactionResponse GetTransactionResponse { get; set; }

        /// <summary>
        /// The response for the query transactions request.
        /// </summary>
        public QueryTransactionsResponse QueryTransactionsResponse { get; set; }

        /// <summary>
        /// The response for the amend transaction request.
        /// </summary>
        public GenericTransactionResponse AmendTransactionResponse { get; set; }

        /// <summary>
        /// The response for the deleted offline configuration.
        /// </summary>
        public GenericTransactionResponse DeleteOfflineConfigurationResponse { get; set; }

        /// <summary>
        /// The transaction update for the amend transaction request.
        /// </summary>
        public GenericTransactionUpdate AmendTransactionUpdate { get; set; }

        /// <summary>
        /// The response for the submit signature request.
        /// </summary>
        public SubmitSignatureResponse SubmitSignatureResponse { get; set; }
        
        /// <summary>
        /// Response to the request.
        /// </summary>
        
        public Impl.Bridge.Responses.SynchronizeConfigurationResponse SynchronizeConfigurationResponse { get; set; }

        /// <summary>
        /// Response to the request.
        /// </summary>
        
        public Impl.Bridge.Responses.SubmitTransactionsBatchResponse SubmitTransactionsBatchResponse { get; set; }
        
        /// <summary>
        /// Response to the request..
        /// </summary>
        public GenericScanUpdate ScanBarcodeResponse { get; set; }

        /// <summary>
        /// Response to the request.
        /// </summary>
        public GenericScanUpdate ScanBarcodeUpdate { get; set; }
    }
}
