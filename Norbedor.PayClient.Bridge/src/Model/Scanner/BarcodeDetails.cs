/*
 * Holds the scanned barcode text that GenericScanUpdate.BarcodeDetails carries.
 */
namespace Norbedor.PayClient.Model.Scanner
{
    public class BarcodeDetails
    {
        public string Barcode { get; set; }
    }
}
