/*
 * Carries the StartScanParameters that MasterRequestMessage.ScanBarcodeRequest sends to start a
 * barcode scan.
 */
namespace Norbedor.PayClient.Bridge.Requests
{
    using Norbedor.PayClient.Model.Scanner;

    public class ScanBarcodeRequest
    {
        /// <summary>
        /// Start scan parameters
        /// </summary>
        public StartScanParameters StartScanParameters { get; set; }
    }
}
