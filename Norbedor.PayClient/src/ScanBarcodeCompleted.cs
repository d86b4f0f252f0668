using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Model.Scanner;

namespace Norbedor.PayClient
{
    /// <summary>
    /// Delegate invoked when the scan barcode process is completed as a result of timeout event, cancellation or due to abort operation.
    /// </summary>
    /// <param name="barcodeDetails">Barcode details.</param>
    /// <param name="barcodeScanProcessDetails">Barcode Scan process details.</param>
    /// <param name="error">An error object containing all details on error.</param>
    public delegate void ScanBarcodeCompleted(BarcodeDetails barcodeDetails, BarcodeScanProcessDetails barcodeScanProcessDetails, Error error);
}
