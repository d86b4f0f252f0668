/*
 * Lists the sources of payment details; UNKNOWN is zero, and values follow declaration order, so
 * ICC is one.
 */
namespace Norbedor.PayClient.Transactions.Details
{
    public enum PaymentDetailsSource
    {
        UNKNOWN,
        ICC,
        MAGNETIC_STRIPE,
        MAGNETIC_STRIPE_FALLBACK,
        MANUAL,
        NFC_ICC,
        NFC_MAGSTRIPE,
        BARCODE,
        QR_CODE
    }
}
