using Norbedor.PayClient.Errors;
using Norbedor.PayClient.Model.Scanner;

namespace Norbedor.PayClient
{
    /// <summary>
    /// Delegate invoked when the scan barcode process associated with a StartScan call is executed and returns intermediate results.
    /// </summary>
    /// <param name="barcodeDetails">Barcode details.</param>
    /// <param name="barcodeScanProcessDetails">Barcode Scan process details.</param>
    public delegate void ScanBarcodeUpdate(BarcodeDetails barcodeDetails, BarcodeScanProcessDetails barcodeScanProcessDetails);
}
