/*
 * Lists the barcode scan states; CREATED is zero, so it is the default value.
 */
namespace Norbedor.PayClient.Model.Scanner
{
    public enum BarcodeScanState
    {
        CREATED,
        CONNECTING_TO_ACCESSORY,
        WAITING_FOR_SCAN,
        FAILED,
        ABORTED,
        COMPLETED
    }
}
