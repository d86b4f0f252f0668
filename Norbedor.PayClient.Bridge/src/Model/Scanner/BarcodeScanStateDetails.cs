/*
 * Has the same scan phases as BarcodeScanState, but starts at INITIALIZED and adds a separate
 * waiting-for-reader connection step.
 */
namespace Norbedor.PayClient.Model.Scanner
{
    public enum BarcodeScanStateDetails
    {
        INITIALIZED,
        CONNECTING_TO_ACCESSORY_WAITING_FOR_READER,
        CONNECTING_TO_ACCESSORY,
        WAITING_FOR_SCAN,
        FAILED,
        ABORTED,
        COMPLETED
    }
}
