namespace Norbedor.PayClient.Bridge.Requests
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;

    /// <summary>
    /// A master request message which holds all information relevant to 
    /// the service request. This class composes all possible requests which 
    /// can be sent to the Bridge. The request is broken down into its 
    /// components rather than a generic container to facilitate its 
    /// serialization across multiple platforms.
    /// </summary>
    public class MasterRequestMessage
    {
        /// <summary>
        /// The version of the client library.
        /// </summary>
        public string Version = "1.3";

        /// <summary>
        /// The request message type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MessageType Type { get; set; }

        /// <summary>
        /// The resource being requested.
        /// </summary>
        public string Resource { get; set; }

        /// <summary>
        /// A tag which can be provided by the Merchant using the service to provide unique identification of a specific request.
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// A tracking tag provided by the service responding to the request.
        /// </summary>
        public string ReferenceTag { get; set; }

        /// <summary>
        /// The login request information.
        /// </summary>
        public LoginMerchantRequest LoginMerchantRequest { get; set; }

        /// <summary>
        /// The execute transaction request.
        /// </summary>
        public ExecuteTransactionRequest ExecuteTransactionRequest { get; set; }

        /// <summary>
        /// The amend transaction request.
        /// </summary>
        public AmendTransactionRequest AmendTransactionRequest { get; set; }

        /// <summary>
        /// The get devices request.
        /// </summary>
        public GetDevicesRequest GetDevicesRequest { get; set; }

        /// <summary>
        /// The get transaction request.
        /// </summary>
        public GetTransactionRequest GetTransactionRequest { get; set; }

        /// <summary>
        /// The query transactions request.
        /// </summary>
        public QueryTransactionRequest QueryTransactionsRequest { get; set; }

        /// <summary>
        /// The submit signature request.
        /// </summary>
        public SubmitSignatureRequest SubmitSignatureRequest { get; set; }

        /// <summary>
        /// Configuration synchronization request.
        /// </summary>
        public Impl.Bridge.Requests.SynchronizeConfigurationRequest SynchronizeConfigurationRequest { get; set; }

        /// <summary>
        /// Submission request for a batch of transactions.
        /// </summary>
        public Impl.Bridge.Requests.SubmitTransactionsBatchRequest SubmitTransactionsBatchRequest { get; set; }

        /// <summary>
        /// Request to initiate a scanning session.
        /// </summary>
        public ScanBarcodeRequest ScanBarcodeRequest { get; set; }

        /// <summary>
        /// Request to delete an offline configuration.
        /// </summary>
        public GenericEmptyRequest DeleteConfigurationRequest { get; set; }

        /// <summary>
        /// Request to delete a group of transactions.
        /// </summary>
        public GenericEmptyRequest DeleteTransactionsRequest { get; set; }
    }
}
