namespace Norbedor.PayClient.Bridge.Updates
{
    using Newtonsoft.Json;
    using Norbedor.PayClient.Model.Scanner;
    using Norbedor.PayClient.Transactions;
    using Norbedor.PayClient.Transactions.Actions;

    /// <summary>
    /// A generic scan update which holds information about the state of the scan and overall information.
    /// </summary>
    public class GenericScanUpdate
    {
        /// <summary>
        /// Sent as the enum name. A name the enum does not know fails deserialization.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public BarcodeScanState State { get; set; }

        /// <summary>
        /// The state details may or may not contain information about how to resolve the condition
        /// which resulted in the action being triggered. Actions which offer information via 
        /// this field will also contain the information inside the <see cref="BarcodeDetails"/> property.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public BarcodeScanStateDetails StateDetails { get; set; }

        /// <summary>
        /// Barcode result information.
        /// </summary>
        public BarcodeDetails BarcodeDetails { get; set; }

        /// <summary>
        /// Additional readable status information for display on a Merchant application.
        /// </summary>
        public string[] Information { get; set; }
    }
}
